/*
 * Supplies a XAML Thickness whose four sides are each divided by App.DPIFactor when ProvideValue
 * is called, while the stored sides stay in unscaled units.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace ZentaTor
{
    [MarkupExtensionReturnType(typeof(Thickness))]
    public class NoDPIThicknessExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this.Value;
        }

        /// <summary>
        /// The one-, two- and four-argument constructors follow Thickness order: all sides, then
        /// left/right and top/bottom, then left, top, right, bottom; e.g. (12, 6) at factor 1.5
        /// yields 8, 4, 8, 4.
        /// </summary>
        public NoDPIThicknessExtension(double ltrb)
        {
            this.Left = this.Right = ltrb;
            this.Top = this.Bottom = ltrb;
        }

        public NoDPIThicknessExtension(double lr, double tb)
        {
            this.Left = this.Right = lr;
            this.Top = this.Bottom = tb;
        }

        public NoDPIThicknessExtension(double l, double t, double r, double b)
        {
            this.Left = l;
            this.Top = t;
            this.Right = r;
            this.Bottom = b;
        }

        public double Bottom { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public Thickness Value
        {
            get
            {
                return new Thickness(this.Left / App.DPIFactor, this.Top / App.DPIFactor, this.Right / App.DPIFactor, this.Bottom / App.DPIFactor);
            }
        }
    }
}
