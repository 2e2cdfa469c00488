/*
 * Supplies a XAML double equal to RefValue divided by App.DPIFactor, computed when ProvideValue is
 * called; e.g. 30 with a factor of 1.5 gives 20.
 */
using System;
using System.Windows.Markup;

namespace ZentaTor
{
    [MarkupExtensionReturnType(typeof(double))]
    public class NoDPIDoubleExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return CurValue;
        }

        public NoDPIDoubleExtension(double refvalue)
        {
            RefValue = refvalue;
        }

        public double RefValue { get; set; }
        public double CurValue
        {
            get
            {
                return (RefValue / App.DPIFactor);
            }
        }
    }
}
