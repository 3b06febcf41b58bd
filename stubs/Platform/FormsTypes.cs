// Stand-in for Xamarin.Forms (not served here): its value types, enums, image sources and styles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum StackOrientation { Vertical, Horizontal }
    public enum LayoutAlignment { Start, Center, End, Fill }
    public enum TextAlignment { Start, Center, End }
    public enum FontAttributes { None, Bold, Italic }
    public enum Aspect { AspectFit, AspectFill, Fill }
    public enum LineBreakMode { NoWrap, WordWrap, CharacterWrap, HeadTruncation, TailTruncation, MiddleTruncation }
    public enum GestureStatus { Started, Running, Completed, Canceled }

    public struct LayoutOptions
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }
        public LayoutAlignment Alignment { get; }
        public bool Expands { get; }

        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
    }

    public struct Thickness
    {
        public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize) { }
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }
        public double X { get; }
        public double Y { get; }
    }

    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
    }

    public struct Color
    {
        public Color(double r, double g, double b, double a = 1)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }
        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color Black = FromHex("000000");
        public static readonly Color White = FromHex("ffffff");
        public static readonly Color Red = FromHex("ff0000");
        public static readonly Color LightGray = FromHex("d3d3d3");
        public static readonly Color WhiteSmoke = FromHex("f5f5f5");

        // Reads "#rrggbb" and "rrggbb".
        public static Color FromHex(string hex)
        {
            // Only six digits read right: "#fff" shifts its channels and an eight-digit string
            // loses its alpha, unlike Xamarin.Forms, which also reads #rgb, #argb and #aarrggbb.
            var rgb = int.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
            return new Color((rgb >> 16 & 255) / 255.0, (rgb >> 8 & 255) / 255.0, (rgb & 255) / 255.0);
        }
    }

    public class Keyboard
    {
        public static Keyboard Numeric { get; } = new Keyboard();
    }

    public class ImageSource
    {
        // The file name, or the embedded resource's name.
        public string Name { get; private set; }
        // The embedded resource's bytes; null for a file or a resource that is missing.
        public byte[] Data { get; private set; }

        public static ImageSource FromFile(string file) => new ImageSource { Name = file };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource FromResource(string resource)
        {
            using (var stream = Assembly.GetCallingAssembly().GetManifestResourceStream(resource))
            using (var bytes = new MemoryStream())
            {
                stream?.CopyTo(bytes);
                return new ImageSource { Name = resource, Data = stream == null ? null : bytes.ToArray() };
            }
        }

        public override string ToString() => Name;
    }

    public class BindableProperty
    {
        /// <summary>
        /// Holds only a name, with no type, default value or change callback, unlike Xamarin.Forms,
        /// where BindableProperty.Create sets them.
        /// </summary>
        internal BindableProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    public class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
    }

    public class Style
    {
        public Style(Type targetType) { TargetType = targetType; }
        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    public class ResourceDictionary : Dictionary<string, object> { }
}
