/*
 * Represents a color as hue, saturation, brightness and alpha, with hue stored as 0..1 standing
 * for 0..360 degrees, and converts to and from Unity's Color. FromColor and the static ToColor are
 * inverse mappings over six 60-degree hue sectors; the Color constructor and the instance ToColor
 * route through them. Lerp blends two HSB values with hue taken the short way round the color
 * wheel.
 */
using System;

using UnityEngine;

[Serializable]
public struct HSBColor {

    /// <summary>
    /// Hue as a fraction of a full turn: 0 and 1 are both red, 1/3 is green and 2/3 is blue.
    /// </summary>
    public float h;
    public float s;
    public float b;
    public float a;

    public HSBColor (float h, float s, float b, float a) {
        this.h = h;
        this.s = s;
        this.b = b;
        this.a = a;
    }

    public HSBColor (float h, float s, float b) {
        this.h = h;
        this.s = s;
        this.b = b;
        this.a = 1f;
    }

    public HSBColor (Color col) {
        HSBColor temp = FromColor(col);
        h = temp.h;
        s = temp.s;
        b = temp.b;
        a = temp.a;
    }

    public static HSBColor FromColor (Color color) {
        HSBColor ret = new HSBColor(0f, 0f, 0f, color.a);

        float r = color.r;
        float g = color.g;
        float b = color.b;

        // Brightness is the largest channel. A black input (max 0) returns hue, saturation and
        // brightness 0 but keeps the input alpha.
        float max = Mathf.Max(r, Mathf.Max(g, b));

        if (max <= 0f) {
            return ret;
        }

        float min = Mathf.Min(r, Mathf.Min(g, b));
        float dif = max - min;

        if (max > min) {
            // The max channel picks the sector and the other two place the hue inside it. For
            // example, (1, 0.5, 0): red is max, dif is 1, h = 0.5·60 = 30°, giving h 0.083, s 1, b
            // 1. Green is tested first, so a red/green tie (1, 1, 0) gives 60°.
            if (g == max) {
                ret.h = (b-r)/dif*60f+120f;
            } else if (b == max) {
                ret.h = (r-g)/dif*60f+240f;
            } else if (b > g) {
                ret.h = (g-b)/dif*60f+360f;
            } else {
                ret.h = (g-b)/dif*60f;
            }

            if (ret.h < 0) {
                ret.h = ret.h + 360.0f;
            }
        } else {
            // Equal channels are gray and have no hue, so 0 is used.
            ret.h = 0.0f;
        }
            
        ret.h *= 1.0f/360.0f;
        // Saturation is the spread relative to the brightest channel, so gray gives 0 and any zero
        // channel gives 1.
        ret.s = dif/max;
        ret.b = max;

        return ret;
    }


    public static Color ToColor (HSBColor hsbColor) {
        float r = hsbColor.b;
        float g = hsbColor.b;
        float b = hsbColor.b;

        // Zero saturation leaves all three channels at the brightness, which is gray.
        if (hsbColor.s != 0.0f) {
            // Rebuilds max and min from brightness and saturation, then each sector ramps one
            // channel between them. The (1, 0.5, 0) example comes back from 30°: r = max 1, g =
            // 30·1/60 + 0 = 0.5, b = min 0.
            float max = hsbColor.b;
            float dif = hsbColor.b * hsbColor.s;
            float min = hsbColor.b - dif;

            float h = hsbColor.h*360.0f;

            if (h < 60.0f) {
                r = max;
                g = h*dif/60.0f+min;
                b = min;
            } else if (h < 120.0f) {
                r = -(h - 120.0f)*dif/60.0f+min;
                g = max;
                b = min;
            } else if (h < 180.0f) {
                r = min;
                g = max;
                b = (h-120.0f)*dif/60.0f+min;
            } else if (h < 240.0f) {
                r = min;
                g = -(h-240.0f)*dif/60.0f+min;
                b = max;
            } else if (h < 300.0f) {
                r = (h-240.0f)*dif/60.0f+min;
                g = min;
                b = max;
            } else if (h <= 360.0f) {
                r = max;
                g = min;
                b = -(h-360.0f)*dif/60.0f+min;
            } else {
                r = 0.0f;
                g = 0.0f;
                b = 0.0f;
            }
        }

        // Clamp01 keeps every channel in 0..1 even when h or s lie outside 0..1. Alpha passes
        // through unclamped.
        return new Color (Mathf.Clamp01(r),Mathf.Clamp01(g),Mathf.Clamp01(b),hsbColor.a);
    }

    public Color ToColor () {
        return ToColor(this);
    }

    public override string ToString () {
        return "H:" + h + " S:" + s + " B:" + b;
    }

    public static HSBColor Lerp (HSBColor a, HSBColor b, float t) {
        float h, s;

        // Check special cases #1 and #2 - if colors are grayscale then use the hue of the color
        // that is not grayscale
        if (a.b == 0f) {
            // If a is totally black then just return b
            h = b.h;
            // Only hue and saturation come from b here; brightness and alpha are still
            // interpolated below.
            s = b.s;
        } else if (b.b == 0) {
            // If B is totally black then just return a
            h = a.h;
            s = a.s;
        } else {
            if (a.s == 0) {
                h = b.h;
            } else if (b.s == 0) {
                h = a.h;
            } else {
                // Works out the Hue blending via angles
                float angle = Mathf.LerpAngle(a.h*360f, b.h*360f, t);

                while (angle < 0f) {
                    angle += 360f;
                }
                while (angle > 360f) {
                    angle -= 360f;
                }

                h = angle/360.0f;
            }
            s = Mathf.Lerp(a.s, b.s, t);
        }

        return new HSBColor(h, s, Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t)); 
    }
}
