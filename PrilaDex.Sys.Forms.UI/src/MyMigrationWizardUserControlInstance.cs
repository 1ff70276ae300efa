/*
 * A wizard control that swaps in its own painter. That painter replaces the client painter only
 * for the last page and uses the default painter for all other pages. The custom last-page painter
 * draws the exterior title image at the top left, writes a fixed teal caption over it, and fills
 * the page background below the image.
 */
using DevExpress.XtraWizard;
using DevExpress.Utils.Drawing;
using System.Drawing;

namespace PrilaDex.Sys.Forms.UI
{
	public class MyMigrationWizardUserControlInstance : WizardControl
	{
		public MyMigrationWizardUserControlInstance()
		{
		}

		protected override WizardPainter CreatePainter()
		{
			return new MyMigrationWizardUserControlExteriorPagePainterPainter();
		}
	}

    public class MyMigrationWizardUserControlExteriorPagePainterPainter : WizardPainter
    {
        public MyMigrationWizardUserControlExteriorPagePainterPainter() { }

        protected override WizardClientPainterBase CreateClientPainter(DevExpress.XtraWizard.WizardViewInfo viewInfo)
        {
            // IsLastPage is checked each time a client painter is created, so only the final page
            // gets the custom drawing.
            if (viewInfo.IsLastPage) return new MyMigrationWizardUserControlExteriorPagePainter(viewInfo);
            else return base.CreateClientPainter(viewInfo);
        }


    }

    public class MyMigrationWizardUserControlExteriorPagePainter : WizardClientExteriorPagePainter
    {
        public MyMigrationWizardUserControlExteriorPagePainter(DevExpress.XtraWizard.WizardViewInfo viewInfo) : base(viewInfo) { }

        protected override void DrawContentRegion(GraphicsInfoArgs e)
        {
            // The base DrawContentRegion is never called. If either the title image or the page
            // appearance is missing, nothing is drawn in the content region.
            if (ViewInfo.PaintAppearance.ExteriorPageTitle.Image != null && ViewInfo.PaintAppearance.ExteriorPage != null)
            {
                // Drawing happens only when the region starts at (0,0). For any other origin the
                // region stays unpainted.
                if (e.Bounds.X == 0)
                {
                    if (e.Bounds.Y == 0)
                    {
                        e.Graphics.DrawImage(ViewInfo.PaintAppearance.ExteriorPageTitle.Image, e.Bounds.X, e.Bounds.Y);
                        // The caption is offset 13 px right and 16 px down from the image's
                        // corner, so it sits on top of the title image.
                        Rectangle r = new Rectangle(e.Bounds.X + 13, e.Bounds.Y + 16, e.Bounds.Width, e.Bounds.Height);
                        e.Graphics.DrawString("Potwierdzenie", ViewInfo.PaintAppearance.ExteriorPageTitle.GetFont(), Brushes.Teal, r);
                        Rectangle r2 = e.Bounds;
                        // The background starts directly below the image. For example, with an
                        // image 60 px high and Bounds.Y 0, the fill begins at y 60.
                        r2.Y += ViewInfo.PaintAppearance.ExteriorPageTitle.Image.Height;
                        ViewInfo.PaintAppearance.ExteriorPage.DrawBackground(e.Cache, r2);
                    }
                }
            }
        }

    }


}
