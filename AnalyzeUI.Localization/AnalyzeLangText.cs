/*
 * Shows localized text on a LightText by binding its TextProperty to what Lang.GetBinding returns.
 * Setting Key writes the enum's name into KeyString. A change to KeyString or Data rebuilds the
 * binding from both current values, so changing either one reapplies the other.
 */
using System.Windows;
using LUE.Controls;
using LUE.Localization;
using LUE.Extensions;

namespace AnalyzeUI.Localization {
    public class AnalyzeLangText : LightText {
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(
            nameof(Key), typeof(LangKey), typeof(AnalyzeLangText),
            new FrameworkPropertyMetadata(LangKey.None, OnKeyChanged));

        public LangKey Key {
            get => (LangKey)this.GetValue(KeyProperty);
            set => this.SetValue(KeyProperty, value);
        }

        private static void OnKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((AnalyzeLangText)d).OnKeyChanged((LangKey)e.NewValue);
        }

        private void OnKeyChanged(LangKey newValue) {
            // The enum name is used as the string key; KeyString can also be set directly without
            // going through Key.
            KeyString = newValue.ToString();
        }

        public static readonly DependencyProperty KeyStringProperty = DependencyProperty.Register(
            nameof(KeyString), typeof(string), typeof(AnalyzeLangText),
            new FrameworkPropertyMetadata(null, OnKeyStringChanged));

        public string KeyString {
            get => (string)this.GetValue(KeyStringProperty);
            set => this.SetValue(KeyStringProperty, value);
        }

        private static void OnKeyStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((AnalyzeLangText)d).OnKeyStringChanged((string)e.NewValue);
        }

        private void OnKeyStringChanged(string newValue) {
            // A new key rebinds with the current Data as its arguments.
            this.OnLangChanged(newValue, this.Data);
        }

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            nameof(Data), typeof(string), typeof(AnalyzeLangText),
            new FrameworkPropertyMetadata(null, OnDataChanged));

        public string Data {
            get => (string)this.GetValue(DataProperty);
            set => this.SetValue(DataProperty, value);
        }

        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ((AnalyzeLangText)d).OnDataChanged((string)e.NewValue);
        }

        private void OnDataChanged(string newValue) {
            // Data can change before any key is set, in which case KeyString is still null and is
            // passed on as it is.
            this.OnLangChanged(this.KeyString, newValue);
        }

        /// <summary>
        /// Data is always a string here, so a non-null value never matches object[] and is passed
        /// as a one-element argument list, while null selects the overload without arguments.
        /// </summary>
        private void OnLangChanged(string langKey, object data) {
            var binding = data != null
                ? Lang.GetBinding(langKey, data as object[] ?? new[] { data })
                : Lang.GetBinding(langKey);

            // When Lang gives no binding, TextProperty keeps whatever binding or value it already
            // had.
            if (binding == null)
                return;

            this.Bind(LightText.TextProperty, binding);
        }
    }
}
