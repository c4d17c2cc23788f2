using System;
using System.Xml;
using SoftwarePatterns;

namespace CommonDataStructures.LUTs
{
    /// <summary>
    /// Structure that holds a RGB triple.
    /// Values are in the range of 0 to 255.
    /// </summary>
    public struct RGBColor
    {
        /// <summary>
        /// Red Color Value
        /// </summary>
        public byte R;
        /// <summary>
        /// Green Color Value
        /// </summary>
        public byte G;
        /// <summary>
        /// Blue Color Value
        /// </summary>
        public byte B;

        /// <summary>
        /// Constructor with init
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        public RGBColor(byte r, byte g, byte b)
        {
            this.R = r;
            this.G = g;
            this.B = b;
        }

        /// <summary>
        /// equals Black by setting all color values to 0
        /// </summary>
        public static RGBColor Empty { get { return new RGBColor(0, 0, 0); } }

        /// <summary>
        /// First tries to convert from XML.
        /// If the conversion fails, black is the default.
        /// </summary>
        /// <param name="colorNode"></param>
        /// <returns></returns>
        public static RGBColor FromXML(XmlElement colorNode)
        {
            // If parsing of a channel fails, the channels already parsed keep their values and the
            // rest stay 0. A node not named "Color" gives black without any trace.
            RGBColor colorRet = RGBColor.Empty;
            
            try
            {
                if (colorNode.Name == "Color")
                {
                    colorRet.R = System.Byte.Parse(colorNode.GetAttribute("R"));
                    colorRet.G = System.Byte.Parse(colorNode.GetAttribute("G"));
                    colorRet.B = System.Byte.Parse(colorNode.GetAttribute("B"));
                }
            }
            catch (Exception ex)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(ex);
                dt.Trace();
            }

            return colorRet;
        }

		/// <summary>
		/// Returns true if all color values are zero.
		/// </summary>
		public bool IsEmpty {
			get {
				// Black and "empty" cannot be told apart.
				return (R==0 && G==0 && B==0);
			}
		}

        /// <summary>
        /// Creates a color by intermixing the three primary colors red, green and blue.
        /// Via the Hue value colors distributed on the circle can be generated.
        /// For Saturation = 255 a color is generated.
        /// For a smaller value the color moves to the gray line in the middle.
        /// </summary>
        /// <param name="Hue">Range 0 to 360</param>
        /// <param name="Saturation">Range 0 to 255</param>
        /// <param name="Value">Range 0 to 255</param>
        /// <returns></returns>
        public static RGBColor FromHSV(double Hue, byte Saturation, byte Value)
        {
            double newhue = Hue;
            // Negative hues are wrapped into range, so -30 becomes 330. The modulo then maps 360
            // and above back, so 360 becomes 0.
            while (newhue < 0)
                newhue += 360;
            
            newhue = newhue % 360;

            double fSat = ((double)Saturation / 255);
            double fValue = Value;
            double r,g,b;

            // Each 120-degree sector mixes two channels. A channel rises above 1 near the sector
            // edges and is clamped below. Example: hue 0 gives r=2 clamped to 1, g=0 (red); hue 60
            // gives r=1, g=1 (yellow).
            if (newhue < 120)
            {
                r = ((double)120 - newhue) / 60;
                g = newhue / 60;
                b = 0;
            }
            else if (newhue < 240)
            {
                r = 0;
                g = (240 - newhue) / 60;
                b = (newhue - 120) / 60;
            }
            else
            {
                r = (newhue - 240) / 60;
                g = 0;
                b = (360 - newhue) / 60;
            }
            r = Math.Min(r,1);
            g = Math.Min(g,1);
            b = Math.Min(b,1);

            RGBColor col;
            // Saturation blends each channel toward gray at Value, and the byte cast truncates.
            // Example: hue 0 and Value 200 give (200,0,0) at Saturation 255, (200,99,99) at
            // Saturation 128, and (200,200,200) at 0.
            col.R = (byte)((1 - fSat + (fSat * r)) * fValue);
            col.G = (byte)((1 - fSat + (fSat * g)) * fValue);
            col.B = (byte)((1 - fSat + (fSat * b)) * fValue);
            
            return col;
        }

        /// <summary>
        /// Generates a Color-Node.
        /// </summary>
        /// <returns></returns>
        public XmlElement ToXML()
        {
            // Each call creates its own XmlDocument, so the caller must import the returned node
            // before adding it to another document.
            XmlDocument oDoc = new XmlDocument();
            
            XmlElement oColorNode = oDoc.CreateElement("Color");
                                    
            oColorNode.SetAttribute("R",R.ToString());
            oColorNode.SetAttribute("G",G.ToString());
            oColorNode.SetAttribute("B",B.ToString());
            
            return oColorNode;
        }
        
        /// <summary>
        /// Returns color as string representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "(" + R.ToString() + "," + G.ToString() + "," + B.ToString() + ")";
        }

        /// <summary>
        /// Converts a dotnet color to a RGBColor object.
        /// </summary>
        /// <param name="dotnetColor">.NET Color object.</param>
        /// <returns>Converted RGBColor object</returns>
        public static RGBColor FromColor(System.Drawing.Color dotnetColor)
        {
            // The alpha channel is dropped.
            return new RGBColor(dotnetColor.R, dotnetColor.G, dotnetColor.B);
        }
    }
}
