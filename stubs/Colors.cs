// Stand-in for AutoCAD's Autodesk.AutoCAD.Colors namespace: colours and transparency as plain values.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer = 192,
        ByBlock = 193,
        ByColor = 194,
        ByAci = 195
    }

    public sealed class Color
    {
        private Color(ColorMethod colorMethod, short colorIndex, System.Drawing.Color colorValue)
        {
            ColorMethod = colorMethod;
            ColorIndex = colorIndex;
            ColorValue = colorValue;
        }

        public ColorMethod ColorMethod { get; private set; }
        /// <summary>0 for ByBlock and 256 for ByLayer, whatever index was given with them.</summary>
        public short ColorIndex { get; private set; }
        public System.Drawing.Color ColorValue { get; private set; }

        public static Color FromColor(System.Drawing.Color value)
        {
            return new Color(ColorMethod.ByColor, 0, value);
        }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            if (colorMethod == ColorMethod.ByBlock)
                colorIndex = 0;
            else if (colorMethod == ColorMethod.ByLayer)
                colorIndex = 256;
            return new Color(colorMethod, colorIndex, System.Drawing.Color.Empty);
        }
    }

    public enum TransparencyMethod
    {
        ByLayer = 0,
        ByAlpha = 2
    }

    public struct Transparency
    {
        /// <summary>Nothing reads a transparency back, so the method is not kept.</summary>
        public Transparency(TransparencyMethod transparencyMethod)
        {
        }
    }
}
