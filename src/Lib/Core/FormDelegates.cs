namespace Wellevel.Lib.Core
{
    /// <summary>
    /// Form Delegates
    /// </summary>
    public class FormDelegates
    {
        /// <summary>
        /// On Button Click Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void ButtonClickHandler(object sender, object val);
        /// <summary>
        /// On Combo Box Changed Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void ComboBoxChangedHandler(object sender, int selectedIndex, string selectedVal, object selectedVal2);
        /// <summary>
        /// On Date Time Changed Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void DateTimeChangedHandler(object sender, System.DateTime val);
        /// <summary>
        /// On Decimal Changed Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void DecimalChangedHandler(object sender, double val);
        /// <summary>
        /// On Entry Changed Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void EntryChangedHandler(object sender, object val);
        /// <summary>
        /// On Label Tapped Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void LabelTappedHandler(object sender, object val);
        /// <summary>
        /// On Modal Value Changed Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void ModalValueChangedHandler(object sender, object val);
        /// <summary>
        /// On Number Changed Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void NumberChangedHandler(object sender, int val);
        /// <summary>
        /// On Switch Changed Event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="val">Value</param>
        public delegate void ToggledHandler(object sender, bool val);
    }
}
