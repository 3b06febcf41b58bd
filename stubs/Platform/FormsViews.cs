// Stand-in for Xamarin.Forms (not served here): the elements, views, layouts, cells, gestures and
// behaviours the app builds. Properties are plain values; the input members raise the events that a
// phone's touch and keyboard raise. No layout engine and no drawing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Xamarin.Forms
{
    /// <summary>
    /// Empty in this stub. The BindableObject in Xamarin.Forms carries BindingContext, GetValue and
    /// SetValue, and none of these exist here.
    /// </summary>
    public class BindableObject { }

    public class Element : BindableObject
    {
        public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        // This element and all below it, in order.
        public IEnumerable<Element> Descendants()
            => new[] { this }.Concat(LogicalChildren.SelectMany(child => child.Descendants()));

        protected static IEnumerable<Element> One(Element child) => child == null ? Enumerable.Empty<Element>() : new[] { child };
    }

    public class VisualElement : Element
    {
        /// <summary>
        /// Not linked to the plain auto-properties below, so setting BackgroundColor raises no
        /// property change. In Xamarin.Forms the setter goes through SetValue.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = new BindableProperty("BackgroundColor");
        public static readonly BindableProperty HeightRequestProperty = new BindableProperty("HeightRequest");

        public VisualElement() { Behaviors = new BehaviorList(this); }

        public Color BackgroundColor { get; set; }
        public double WidthRequest { get; set; } = -1;
        public double HeightRequest { get; set; } = -1;
        public double MinimumWidthRequest { get; set; } = -1;
        public double MinimumHeightRequest { get; set; } = -1;
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Width { get; private set; } = -1;
        public double Height { get; private set; } = -1;
        public double Scale { get; set; } = 1;
        public double AnchorX { get; set; } = 0.5;
        public double AnchorY { get; set; } = 0.5;
        public double TranslationX { get; set; }
        public double TranslationY { get; set; }
        public IList<Behavior> Behaviors { get; }

        /// <summary>
        /// Only records the rectangle. Xamarin.Forms also raises SizeChanged when the size changes.
        /// </summary>
        public void Layout(Rectangle bounds)
        {
            X = bounds.X;
            Y = bounds.Y;
            Width = bounds.Width;
            Height = bounds.Height;
        }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty = new BindableProperty("HorizontalOptions");

        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
        public Thickness Margin { get; set; }
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    public class ViewList : List<View>
    {
        /// <summary>
        /// Sets the view's bounds at once. The AbsoluteLayout in Xamarin.Forms instead stores them
        /// as the view's layout bounds for its next layout pass.
        /// </summary>
        public void Add(View view, Rectangle bounds)
        {
            view.Layout(bounds);
            Add(view);
        }

        // Bounds read by the flags (proportional or absolute) are the platform's layout work: not done here.
        public void Add(View view, Rectangle bounds, AbsoluteLayoutFlags flags) => Add(view);
    }

    public abstract class Layout : View
    {
        public Thickness Padding { get; set; }
        public ViewList Children { get; } = new ViewList();
        public override IEnumerable<Element> LogicalChildren => Children;
    }

    public class StackLayout : Layout
    {
        public StackOrientation Orientation { get; set; }
        public double Spacing { get; set; } = 6;
    }

    public class AbsoluteLayout : Layout
    {
        public const double AutoSize = -1;
    }

    /// <summary>
    /// Only two members are defined. Their values match Xamarin.Forms, where PositionProportional
    /// is XProportional|YProportional and All has every bit set.
    /// </summary>
    public enum AbsoluteLayoutFlags { PositionProportional = 3, All = -1 }

    public class ContentView : View
    {
        public View Content { get; set; }
        public override IEnumerable<Element> LogicalChildren => One(Content);
    }

    public class Frame : ContentView { }

    public class Label : View
    {
        public string Text { get; set; }
        public double FontSize { get; set; }
        public Color TextColor { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment { get; set; }
        public LineBreakMode LineBreakMode { get; set; }
    }

    public class Button : View
    {
        public static readonly BindableProperty TextColorProperty = new BindableProperty("TextColor");
        public static readonly BindableProperty CornerRadiusProperty = new BindableProperty("CornerRadius");
        public static readonly BindableProperty FontSizeProperty = new BindableProperty("FontSize");

        public event EventHandler Clicked;
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public int CornerRadius { get; set; }
        public Thickness Padding { get; set; }

        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class ImageButton : View
    {
        public event EventHandler Clicked;
        public ImageSource Source { get; set; }
        public Thickness Padding { get; set; }

        public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
        public Aspect Aspect { get; set; }
    }

    public class BoxView : View
    {
        public double CornerRadius { get; set; }
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
        public Color Color { get; set; }
    }

    public class Editor : View { }

    public class DatePicker : View { }

    public class Entry : View
    {
        string text;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public string Placeholder { get; set; }
        public bool IsPassword { get; set; }
        public Keyboard Keyboard { get; set; }
        public double FontSize { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }

        public string Text
        {
            get => text;
            set
            {
                if (text == value) return;
                var old = text;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(old, value));
            }
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string oldTextValue, string newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }
        public string OldTextValue { get; }
        public string NewTextValue { get; }
    }

    public class Switch : View
    {
        bool isToggled;
        public event EventHandler<ToggledEventArgs> Toggled;

        public bool IsToggled
        {
            get => isToggled;
            set
            {
                if (isToggled == value) return;
                isToggled = value;
                Toggled?.Invoke(this, new ToggledEventArgs(value));
            }
        }
    }

    public class ToggledEventArgs : EventArgs
    {
        public ToggledEventArgs(bool value) { Value = value; }
        public bool Value { get; }
    }

    public class Picker : View
    {
        int selectedIndex = -1;
        public event EventHandler SelectedIndexChanged;
        public IList<string> Items { get; } = new List<string>();
        public Color TextColor { get; set; }

        public int SelectedIndex
        {
            get => selectedIndex;
            // Stores any value as given. Xamarin.Forms first clamps it to -1..Items.Count-1, so 5
            // on a two-item list gives 1 there but stays 5 here.
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class Cell : Element
    {
        public double Height { get; set; } = -1;
    }

    public class ViewCell : Cell
    {
        public View View { get; set; }
        public override IEnumerable<Element> LogicalChildren => One(View);
    }

    public interface IGestureRecognizer { }

    public class TapGestureRecognizer : IGestureRecognizer
    {
        readonly Action<View> tapCallback;
        public event EventHandler Tapped;

        public TapGestureRecognizer() { }
        public TapGestureRecognizer(Action<View> tapCallback) { this.tapCallback = tapCallback; }

        /// <summary>
        /// Public here. In Xamarin.Forms, SendTapped is internal, also runs Command, and passes
        /// TappedEventArgs rather than EventArgs.Empty.
        /// </summary>
        public void SendTapped(View sender)
        {
            tapCallback?.Invoke(sender);
            Tapped?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class PinchGestureRecognizer : IGestureRecognizer
    {
        public event EventHandler<PinchGestureUpdatedEventArgs> PinchUpdated;
        public void SendPinch(View sender, PinchGestureUpdatedEventArgs e) => PinchUpdated?.Invoke(sender, e);
    }

    public class PinchGestureUpdatedEventArgs : EventArgs
    {
        public PinchGestureUpdatedEventArgs(GestureStatus status, double scale, Point origin)
        {
            Status = status;
            Scale = scale;
            ScaleOrigin = origin;
        }
        public GestureStatus Status { get; }
        public double Scale { get; }
        public Point ScaleOrigin { get; }
    }

    public abstract class Behavior : BindableObject
    {
        internal abstract void AttachTo(BindableObject bindable);
        internal abstract void DetachFrom(BindableObject bindable);
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected virtual void OnAttachedTo(T bindable) { }
        protected virtual void OnDetachingFrom(T bindable) { }
        internal override void AttachTo(BindableObject bindable) => OnAttachedTo((T)bindable);
        internal override void DetachFrom(BindableObject bindable) => OnDetachingFrom((T)bindable);
    }

    /// <summary>
    /// Clear is not overridden, so clearing Behaviors detaches nothing here. The collection in
    /// Xamarin.Forms detaches each behaviour on clear.
    /// </summary>
    class BehaviorList : Collection<Behavior>
    {
        readonly BindableObject owner;
        public BehaviorList(BindableObject owner) { this.owner = owner; }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.AttachTo(owner);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            item.DetachFrom(owner);
        }
    }
}
