/*
 * Recolours a texture by hue. Colourize_Image reads the pixels and converts each visible one to
 * HSL with Colourize_RGBtoHSL. It tests that hue against each TColourizer entry, builds a new HSL
 * colour from the entry's colour and the pixel's lightness, and converts it back with
 * Colourize_HSL_to_RGB. HSL values travel packed in a Color32: hue in r, saturation in g and
 * lightness in b, each scaled to 0–255, with alpha carried along. The result is returned as a
 * pixel array, and the texture itself is never written.
 */
using UnityEngine;

public class Colourizer
{
    //array of unique colours to use during colourization
    public struct TColourizer
    {
        /// <summary>
        /// Hue to match, on the same 0–255 scale as the r channel of Colourize_RGBtoHSL's result.
        /// </summary>
        public int iHue;
        /// <summary>
        /// Largest circular hue distance, in those 0–255 units, that still counts as a match.
        /// </summary>
        public int iVariance;
        /// <summary>
        /// RGBA target colour. Its hue and saturation replace the pixel's, its lightness anchors
        /// the new lightness, and its alpha scales the pixel's alpha.
        /// </summary>
        public Color32 cNewColour;
    }

    //HSL related stuff
    private static float Colourize_Hue_2_RGB(float v1, float v2, float vH)		     //Function Hue_2_RGB
    {
        // vH is the hue shifted for one channel and wrapped into 0..1. It is then read off a ramp
        // that rises from v1 to v2 over the first sixth, stays at v2 up to one half, falls back to
        // v1 by two thirds, and stays at v1 after that.
        if (vH < 0) vH += 1;
        if (vH > 1) vH -= 1;

        if ((6 * vH) < 1) return (v1 + (v2 - v1) * 6 * vH);
        if ((2 * vH) < 1) return (v2);
        if ((3 * vH) < 2) return (v1 + (v2 - v1) * ((2.0f / 3.0f) - vH) * 6f);

        return (v1);
    }

    /// <summary>
    /// Same ramp as Colourize_Hue_2_RGB with v1 = 0 and v2 = 1, which is the case of full
    /// saturation at lightness one half.
    /// </summary>
    private static float Colourize_Hue_2_RGB_FIXED(float vH)		     //Function Hue_2_RGB
    {
        if (vH < 0) vH += 1;
        if (vH > 1) vH -= 1;

        if ((6 * vH) < 1) return (6 * vH);
        if ((2 * vH) < 1) return (1f);
        if ((3 * vH) < 2) return (1f * ((2.0f / 3.0f) - vH) * 6f);

        return (0f);
    }

    //change all colours in this array that fall within the HSV parameters to the new colour
    public static Color32[] Colourize_Image(Texture2D pSrc, TColourizer[] pColourizers)
    {
        int loop1, loop2;
        int texSize = pSrc.width * pSrc.height;
        Color32[] tex = pSrc.GetPixels32();

        for (loop1 = 0; loop1 < texSize; loop1++)
        {
            Color32 ct = tex[loop1];

            // Fully transparent pixels keep their original value.
            if (ct.a != 0)
            {
                //convert RGB to HLS
                Color32 hls = Colourize_RGBtoHSL(ct);

                // Grey and white pixels have saturation 0 and stop here. Black gets saturation 255
                // from Colourize_RGBtoHSL, so the next test stops it by its lightness of 0.
                if (hls.g != 0)     //  lightness > 0 (black)
                {
                    if ((hls.b != 0) || (hls.g != 255))     //(!(saturation == 0 && lightness == 255)) (not white)
                    {
                        // Every entry is tested against the original pixel's HSL, so when several
                        // entries match, the last one in the array decides the result.
                        for (loop2 = 0; loop2 < pColourizers.Length; loop2++)
                        {
                            // Since & binds after + and -, the difference is wrapped into 0–255
                            // and then recentred by -128, giving a circular hue distance. Example:
                            // iHue 250 and pixel hue 5 give (250+128-5)&255 = 117, and 117-128 =
                            // -11, so the distance is 11.
                            if (
                                Mathf.Abs((pColourizers[loop2].iHue + 128 - hls.r & 255) - 128)
                                <= pColourizers[loop2].iVariance)
                            {
                                Color32 ct2 = Colourize_RGBtoHSL(pColourizers[loop2].cNewColour);
                                // ct3 takes the target's hue and saturation; its b is replaced
                                // below.
                                Color32 ct3 = new Color32((byte)ct2.r, (byte)ct2.g, (byte)(
                                    (pColourizers[loop2].cNewColour.b * hls.b) >> 8), 255);

                                //set b
                                int ic = hls.b - 128;
                                // ic is the pixel's lightness offset from 128. The multiplier m
                                // stays 1 for targets at or below mid lightness and becomes
                                // ct2.b/128*1.2 above it.
                                float m = ((float)ct2.b) / 128f;	// target saturation


                                if (m <= 1.0f)
                                {
                                    m = 1.0f;
                                }
                                else
                                {
                                    m *= 1.2f;
                                }

                                // Example: target lightness 192 gives m = 1.5*1.2 = 1.8, and pixel
                                // lightness 100 gives ic = -28, so ile = 192 - 50 = 142. Target 64
                                // keeps m = 1, so pixel lightness 160 gives 64 + 32 = 96.
                                int ile = ct2.b + (int)(ic * m);
                                if (ile < 0)
                                {
                                    ile = 0;
                                }

                                if (ile > 255)
                                    ile = 255;

                                ct3.b = (byte)ile;

                                ct3 = Colourize_HSL_to_RGB(ct3);

                                // Alpha is the product of both alphas over 255; for example, 200
                                // and 128 give 100.
                                ct3.a = (byte)((ct.a * pColourizers[loop2].cNewColour.a) / 255);

                                tex[loop1] = ct3;
                            }
                        }
                    }
                }
            }
        }

        return tex;
    }

    /// <summary>
    /// Takes the packing that Colourize_RGBtoHSL produces (r hue, g saturation, b lightness) and
    /// returns RGB in the same struct, with alpha untouched.
    /// </summary>
    public static Color32 Colourize_HSL_to_RGB(Color32 cCol)
    {
        float tR, tG, tB, v1, v2;

        tR = ((float)cCol.r) / 255;
        tG = ((float)cCol.g) / 255;
        tB = ((float)cCol.b) / 255;

        // Zero saturation is a grey whose three channels all equal the lightness.
        if (tG == 0)
        {
            cCol.r = (byte)(tB * 255);
            cCol.g = (byte)(tB * 255);
            cCol.b = (byte)(tB * 255);
            return cCol;
        }

        // v2 and v1 are the upper and lower channel values that the hue ramp moves between.
        if (tB < 0.5f)
            v2 = tB * (1f + tG);
        else
            v2 = tB + tG - (tG * tB);

        v1 = 2f * tB - v2;

        // Red samples the hue one third ahead, green samples it as is, and blue samples it one
        // third behind. Adding 0.5 rounds to the nearest byte.
        cCol.r = (byte)(255f * Colourize_Hue_2_RGB(v1, v2, tR + (1f / 3f)) + 0.5);
        cCol.g = (byte)(255f * Colourize_Hue_2_RGB(v1, v2, tR) + 0.5);
        cCol.b = (byte)(255f * Colourize_Hue_2_RGB(v1, v2, tR - (1f / 3f)) + 0.5);

        return cCol;
    }

    /// <summary>
    /// Example: pure red (255,0,0) gives delta 1, lightness 0.5, saturation 1 and hue deltaB -
    /// deltaG = 0, which packs as (0, 255, 128).
    /// </summary>
    public static Color32 Colourize_RGBtoHSL(Color32 cCol)
    {
        Color32 hslMain;
        float tH;
        float tS;
        float tL;

        float tR = ((float)cCol.r) / 255f;
        float tG = ((float)cCol.g) / 255f;
        float tB = ((float)cCol.b) / 255f;
        byte hr, hs, hl;

        float tMin = Mathf.Min(tR, tG);
        tMin = Mathf.Min(tMin, tB);
        float tMax = Mathf.Max(tR, tG);
        tMax = Mathf.Max(tMax, tB);

        float tDelta = tMax - tMin;

        tL = (tMax + tMin) / 2.0f;

        // Equal channels form a grey, with hue and saturation 0.
        if (tDelta == 0)
        {
            tH = 0;
            tS = 0;
        }
        else
        {
            if (tL < 0.5)
                tS = tDelta / (tMax + tMin);
            else
                tS = tDelta / (2 - tMax - tMin);

            // Each delta is the channel's distance below the maximum, scaled so the sector
            // formulas below land on the correct part of the hue circle.
            float deltaR = (((tMax - tR) / 6f) + (tDelta / 2f)) / tDelta;
            float deltaG = (((tMax - tG) / 6f) + (tDelta / 2f)) / tDelta;
            float deltaB = (((tMax - tB) / 6f) + (tDelta / 2f)) / tDelta;



            // The hue sector is chosen by the largest channel; ties take the first of red, green,
            // blue.
            if (tR == tMax)
                tH = deltaB - deltaG;
            else if (tG == tMax)
                tH = (1f / 3f) + deltaR - deltaB;
            else if (tB == tMax)
                tH = (2f / 3f) + deltaG - deltaR;
            else
                tH = 0; //for completeness sake only

            // Wraps the hue into 0..1 before scaling.
            if (tH < 0)
                tH += 1;

            if (tH > 1)
                tH -= 1;
        }

        // Black is given saturation 1 (255 once scaled), and Colourize_Image's black test depends
        // on that pairing.
        if (tL == 0)
            tS = 1;

        // Scales each component to a byte with rounding, so hue 1 and hue 0 both land near red.
        hr = (byte)(tH * 255 + 0.5);
        hs = (byte)(tS * 255 + 0.5);
        hl = (byte)(tL * 255 + 0.5);

        hslMain = new Color32(hr, hs, hl, cCol.a);

        return hslMain;
    }
}
