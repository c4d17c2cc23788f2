/*
 * Picks a display colour for a channel from its LUT name. A "gray" LUT in any letter case gives
 * mid grey. Otherwise the colour is the last entry of the named LUT sampled at eight colours.
 * Black is returned when there is no image, no such LUT, or any exception.
 */
using System;
using CommonDataStructures;
using CommonDataStructures.LUTs;
using System.Drawing;
using TaldeVel;
using SoftwarePatterns;
namespace Quantification {
    public class ChannelColorAnalyser {
        public static Color GetChannelColor(IImage Image, int ChannelIndex) {
            if (Image == null) {
                return Color.Black;
            }

            try {
                DMImageDescription moduleImageDescription = Image.GetImageDescription();
                string strLut = moduleImageDescription.GetChannelDescription(ChannelIndex).LUTName;
                // Lowering the name first lets "gray", "Gray" and "GRAY" all match.
                if (strLut.ToLower().CompareTo("gray") == 0) {
                    return Color.FromArgb(128, 128, 128);
                }

                LUT lut = LUTRepository.Instance.GetLUT(strLut);
                if (lut == null) {
                    return Color.Black;
                }

                //
                // The color is determined from the most recently defined LUT color
                //
                RGBColor[] curlr = lut.GetRGBArray(8);
                RGBColor color = curlr[curlr.Length - 1];
                return Color.FromArgb(color.R, color.G, color.B);
            }
            catch (Exception e) {
                DebugTracer debugTracer = new DebugTracer();
                debugTracer.Write(e);
                debugTracer.Trace();
            }
            return Color.Black;
        }   
    }
}
