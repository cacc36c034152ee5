/*
 * Supplies localized text to XAML by checking the target property's type: a string-typed CLR
 * property gets the translated string once from Lang.Get, and any other target gets the value of
 * the binding Lang.GetBinding builds.
 */
using System;
using System.Reflection;
using LUE.Localization;
using System.Windows.Markup;

namespace AnalyzeUI.Localization {
    public class AnalyzeLangExtension : MarkupExtension {
        private static readonly Type stringType = typeof(string);
        private readonly LangKey langKey;
        private readonly object[] args;

        public AnalyzeLangExtension(LangKey langKey) {
            this.langKey = langKey;
        }

        public AnalyzeLangExtension(LangKey langKey, object obj) {
            this.langKey = langKey;
            // A single argument is wrapped in a one-element array, an object[] is used as the
            // argument list itself, and null leaves args null.
            this.args = obj == null ? null : (obj as object[] ?? new object[] { obj });
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Dependency properties arrive as DependencyProperty rather than PropertyInfo, so they
            // take the binding path.
            if (serviceProvider.GetService(typeof(IProvideValueTarget)) is IProvideValueTarget pvt)
                if (pvt.TargetProperty is PropertyInfo prop && stringType.IsAssignableFrom(prop.PropertyType))
                    return Lang.Get(langKey, args);
            return Lang.GetBinding(langKey, args).ProvideValue(serviceProvider);
        }
    }
}
