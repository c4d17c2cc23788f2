/*
 * Converts an HSV colour, given as integers on caller-chosen scales (hue out of HQuant, saturation
 * and value out of SVQuant), to integer RGB on a 0..RGBQuant scale, returned through the ref
 * parameters.
 */
namespace CommonDataStructures.ROIs
{
	public class ROIHSVColorCreator
	{
		public static void Hsv2RgbConv(ref int rgbR, ref int rgbG, ref int rgbB, int hsvH, int hsvS, int hsvV, int HQuant, int SVQuant, int RGBQuant)
		{
			double R = 0;
			double G = 0;
			double B = 0;

			if (0 != hsvS)
			{
				double V = (double)hsvV / SVQuant;

				double Hex = (double)hsvH / HQuant;
				double HexVal = Hex * 6;

				double dS = (double)hsvS / SVQuant;
				// Hue is split into six sectors: the cast value is ten times the sector number and
				// dF is the fraction within it, e.g. hsvH 25 of HQuant 100 gives HexVal 1.5, value
				// 10 and dF 0.5.
				HSVBaseColorEnum eB =
				   (HSVBaseColorEnum)(10 * (int)HexVal % 60);
				double dF = HexVal - (int)eB / 10;

				double dP = V * (1 - dS);
				double dQ = V * (1 - dS * dF);
				double dT = V * (1 - dS * (1 - dF));


				switch (eB)
				{
					case HSVBaseColorEnum.E_HSVBASE_RED:
						R = V;
						G = dT;
						B = dP;
						break;
					case HSVBaseColorEnum.E_HSVBASE_YELLOW:
						R = dQ;
						G = V;
						B = dP;
						break;
					case HSVBaseColorEnum.E_HSVBASE_GREEN:
						R = dP;
						G = V;
						B = dT;
						break;
					case HSVBaseColorEnum.E_HSVBASE_CYAN:
						R = dP;
						G = dQ;
						B = V;
						break;
					case HSVBaseColorEnum.E_HSVBASE_BLUE:
						R = dT;
						G = dP;
						B = V;
						break;
					case HSVBaseColorEnum.E_HSVBASE_MAGENTA:
						R = V;
						G = dP;
						B = dQ;
						break;
					default:
						break;
				}
			}
			else
			{
				// the color is only determined by the value
				double V = (double)hsvV / SVQuant;
				B = V;
				G = V;
				R = V; 
			}

			// The cast truncates, so V 0.5 with RGBQuant 255 gives 127.
			rgbR = (int)(RGBQuant * R);
			rgbG = (int)(RGBQuant * G);
			rgbB = (int)(RGBQuant * B);
		}
	}
}
