/*
 * A user control that shows one declaration across several tabs. Setting Declaration rebinds the
 * binding source and calls UpdateDeclaration, which sets the status icon, the status text, the
 * signature or authorization panel, the header fields and the taxpayer and remitter panels. It
 * also adds or removes the two UPO tabs depending on Confirmed. HTML for the four browser tabs is
 * built only when a tab is selected: the XML is fetched from the declaration, transformed with
 * XSLT, and recorded in previewSources against the declaration it came from, so revisiting a tab
 * skips the work until Declaration changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using PrilaDex.eDeklaracje.Properties;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.File;


namespace PrilaDex.eDeklaracje.UI
{
	public partial class DeclarationControl : UserControl
	{
		public DeclarationControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The designer sets DataSource to typeof(IDeclaration), and a Type is not an IDeclaration,
		/// so the getter returns null until a real declaration is assigned; the setter ignores null
		/// and keeps the current declaration.
		/// </summary>
		public IDeclaration Declaration
		{
			get { return (this.iDeclarationBindingSource.DataSource as IDeclaration); }
			set
			{
				if (value == null) return;

				this.iDeclarationBindingSource.DataSource = value;

				UpdateDeclaration();
			}
		}

		/// <summary>
		/// Can be called again after the declaration's state changes; it rereads every bound
		/// property and recomputes every derived field from the current declaration.
		/// </summary>
		public void UpdateDeclaration()
		{
			if (this.Declaration == null) return;

			// The data source object is the same instance, so bound text boxes and check boxes
			// only pick up changed property values through this reset.
			this.iDeclarationBindingSource.ResetBindings(false);

			// reset picture
			this.pictureBox1.Image = this.imageListStatus.Images[0];

			// These checks run from lowest to highest priority and each match overwrites the
			// image, so the last true one wins: Valid, Signed and Sent with StatusCode 200 ends on
			// image 4, the same with StatusCode 404 ends on image 5, and if nothing matches image
			// 0 stays.
			if (this.Declaration.Valid == true)
				this.pictureBox1.Image = this.imageListStatus.Images[1];
			if (this.Declaration.Valid == false)
				this.pictureBox1.Image = this.imageListStatus.Images[2];
			if (this.Declaration.Signed == true)
				this.pictureBox1.Image = this.imageListStatus.Images[3];
			if (this.Declaration.Sent == true)
				this.pictureBox1.Image = this.imageListStatus.Images[4];
			if (this.Declaration.Confirmed == true)
				this.pictureBox1.Image = this.imageListStatus.Images[6];
			if (this.Declaration.StatusCode == 300)
				this.pictureBox1.Image = this.imageListStatus.Images[7];
			if (this.Declaration.StatusCode >= 400)
				this.pictureBox1.Image = this.imageListStatus.Images[5];

			// Codes below 100, including 0, show only the description; code 404 with description
			// "X" shows "404 - X".
			if (this.Declaration.StatusCode >= 100)
				this.txtStatus.Text = string.Format("{0} - {1}", this.Declaration.StatusCode, this.Declaration.StatusDescription);
			else
				this.txtStatus.Text = this.Declaration.StatusDescription;

			this.checkSigned.Text = (this.Declaration.Signed == true)
				? DeclarationRes.Signed
				: DeclarationRes.NotSigned;
			// Only the style changes; family and size come from the existing font, bold when
			// signed.
			this.checkSigned.Font = new Font(this.checkSigned.Font,
				(this.Declaration.Signed == true) ? FontStyle.Bold : FontStyle.Regular);

			// Shown whenever the declaration is signed; the authorization branch below can hide it
			// again when no data is found.
			this.groupBox1.Visible = this.Declaration.Signed;

			X509Certificate2 certificate = null;
			// A non-null certificate means a qualified signature; a successful call that yields no
			// certificate falls through to the authorization data.
			if (this.Declaration.Signed == true &&
				this.Declaration.GetCertificate(out certificate).Success == true)
			{
				SAutorizationData autorization;

				if (certificate != null)
				{
					// The issuer's CN goes to txtIssuer and the subject's CN to txtSubject; when a
					// name has no CN key the text box keeps whatever text it had before.
					Dictionary<string, string> subject = DeclarationInFiles.SplitX500DistinguishedName(certificate.Issuer);
					if (subject != null && subject.ContainsKey("CN") == true)
						this.txtIssuer.Text = subject["CN"];

					Dictionary<string, string> issuer = DeclarationInFiles.SplitX500DistinguishedName(certificate.Subject);
					if (issuer != null && issuer.ContainsKey("CN") == true)
						this.txtSubject.Text = issuer["CN"];

					this.txtNotBefore.Text = certificate.NotBefore.ToLongDateString();
					this.txtValidTo.Text = certificate.NotAfter.ToLongDateString();

					// Appends to the Signed text set above, so this must run after that
					// assignment.
					this.checkSigned.Text = this.checkSigned.Text + @" - PODPIS KWALIFIKOWANY";
				}
				else
				{
					if (this.Declaration.GetAutorizationData(out autorization).Success == true &&
						autorization != null)
					{
						this.groupBox1.Text = @"Dane użyte do autoryzacji deklaracji";
						this.lSubject.Text = "Imię i Nazwisko:";
						this.txtSubject.Text = autorization.FName + " " + autorization.LName;
						this.lIssuer.Text = (autorization.IdentifierType == IdentifierType.PESEL) ? "PESEL:" : "NIP:";
						this.txtIssuer.Text = autorization.Identifier;
						this.lValidFrom.Text = "Data urodzenia:";
						this.txtNotBefore.Text = autorization.DateOfBirth.ToShortDateString();
						this.lValidTo.Text = "Kwota przychodu:";
						// Two decimals with any comma turned into a dot, so 1234.5 under a
						// comma-decimal culture shows "1234.50".
						this.txtValidTo.Text = autorization.AmountOfIncome.ToString("F2").Replace(',','.');

						// nie pokazuj przycisku z certyfikatem
						this.ShowCertificate.Visible = false;
						this.ShowCertificate.Enabled = false;
					}
					else
						this.groupBox1.Visible = false;

					// Appended whether or not authorization data was found.
					this.checkSigned.Text = this.checkSigned.Text + @" - DANE AUTORYZUJĄCE";
				}
			}

			// A declaration with Code "A" and Version "1" shows "A (1)".
			this.txtType.Text = string.Format("{0} ({1})", this.Declaration.Code, this.Declaration.Version);
			this.txtForPeriod.Text = this.GetPeriodString(this.Declaration);

			// SubmittingPurpose is compared as an int; a value matching none of the three cases
			// leaves txtPurpose unchanged.
			switch (this.Declaration.SubmittingPurpose)
			{
				case (int)FormSubmittingPurpose.Unknown: this.txtPurpose.Text = string.Empty; break;
				case (int)FormSubmittingPurpose.SubmittingInformation:
					this.txtPurpose.Text = Resources.SubmittingInformationFull; break;
				case (int)FormSubmittingPurpose.CorrectionOfInformation:
					this.txtPurpose.Text = Resources.CorrectionOfInformationFull; break;
			}

			// The keys are the Name values given to the two group boxes, because
			// FillGroupBoxDetail finds them by name.
			this.FillGroupBoxDetail("groupTaxPayer", this.Declaration.TaxPayer);
			this.FillGroupBoxDetail("groupTaxRemitter", this.Declaration.TaxRemitter);

			this.checkSent.Text = (this.Declaration.Sent == true)
				? DeclarationRes.Sent
				: DeclarationRes.NotSent;
			// Built from checkSigned.Font, but the explicit style replaces its bold state, so only
			// family and size carry over.
			this.checkSent.Font = new Font(this.checkSigned.Font,
				(this.Declaration.Sent == true) ? FontStyle.Bold : FontStyle.Regular);

			this.groupBox2.Visible = this.Declaration.Sent;

			this.checkConfirmed.Text = (this.Declaration.Confirmed == true)
				? DeclarationRes.Confirmed
				: DeclarationRes.NotConfirmed;
			this.checkConfirmed.Font = new Font(this.checkSigned.Font,
				(this.Declaration.Confirmed == true) ? FontStyle.Bold : FontStyle.Regular);

			// Missing pages are appended at the end in this order, XML first; Remove on a page
			// that is not present does nothing.
			if (this.Declaration.Confirmed == true)
			{
				// deklaracja jest potwierdzona, więc dodaj pokazanie UPO jako XML
				if (this.tabControl1.TabPages.Contains(this.pageUpoXml) == false)
					this.tabControl1.TabPages.Add(this.pageUpoXml);

				// i jako podgląd
				if (this.tabControl1.TabPages.Contains(this.pageUpo) == false)
					this.tabControl1.TabPages.Add(this.pageUpo);
			}
			else
			{
				this.tabControl1.TabPages.Remove(this.pageUpoXml);
				this.tabControl1.TabPages.Remove(this.pageUpo);
			}
		}

		internal void PrintDeclaration()
		{
			// Prints whatever the preview browser holds, which is empty if the preview tab has
			// never been opened.
			this.wbDeclarationXsl.ShowPrintPreviewDialog();
		}

		internal void PrintUpo()
		{
			this.wbUPO1.ShowPrintPreviewDialog();
		}

		internal bool IsDeclarationTabSelected()
		{
			return this.pageDeclaration == null ? false :
				this.tabControl1.SelectedTab == this.pageDeclaration;
		}

		internal bool IsUpoTabSelected()
		{
			return this.pageUpo == null ? false :
				this.tabControl1.SelectedTab == this.pageUpo;
		}

		/// <summary>
		/// ReportPeriod is tested as month flags. WholeYear is matched by equality first and gives
		/// "rok" plus the year. For quarters, the last quarter whose bits are all set wins, so a
		/// period containing the Quarter1 and Quarter2 bits gives "II kwartał" plus the year. Any
		/// other non-empty period uses ForPeriodFrom's month name in the current culture. Without a
		/// year, a from–to range or just the end date is used. Every other case returns null.
		/// </summary>
		private string GetPeriodString(IDeclaration declaration)
		{
			string result = null;
			if (declaration.ReportYear.HasValue == true)
			{
				if (declaration.ReportPeriod == Months.WholeYear)
					result = string.Format("rok {0}", declaration.ReportYear);
				else if ((declaration.ReportPeriod & Months.Quarter1) == Months.Quarter1 ||
					(declaration.ReportPeriod & Months.Quarter2) == Months.Quarter2 ||
					(declaration.ReportPeriod & Months.Quarter3) == Months.Quarter3 ||
					(declaration.ReportPeriod & Months.Quarter4) == Months.Quarter4)
				{
					string quarter = null;
					if ((declaration.ReportPeriod & Months.Quarter1) == Months.Quarter1)
						quarter = "I";
					if ((declaration.ReportPeriod & Months.Quarter2) == Months.Quarter2)
						quarter = "II";
					if ((declaration.ReportPeriod & Months.Quarter3) == Months.Quarter3)
						quarter = "III";
					if ((declaration.ReportPeriod & Months.Quarter4) == Months.Quarter4)
						quarter = "IV";
					result = string.Format("{0} kwartał {1}", quarter, declaration.ReportYear);
				}
				else if (declaration.ReportPeriod != Months.None)
				{
					if (declaration.ForPeriodFrom != null)
						result = string.Format("{0} {1}",
							declaration.ForPeriodFrom.Value.ToString("MMMM"),
							declaration.ReportYear);
				}
			}
			else
			{
				if (declaration.ForPeriodFrom.HasValue == true &&
					declaration.ForPeriodTo.HasValue == true)
					result = string.Format("od: {0} do: {1}",
						declaration.ForPeriodFrom.Value.ToShortDateString(),
						declaration.ForPeriodTo.Value.ToShortDateString());
				else if (declaration.ForPeriodTo.HasValue == true)
					result = declaration.ForPeriodTo.Value.ToShortDateString();
			}

			return result;
		}

		/// <summary>
		/// If the named group box is not found, nothing happens; a null taxPayer hides the group. A
		/// taxPayer of neither handled type leaves the group visible with its old content.
		/// </summary>
		private void FillGroupBoxDetail(string groupBoxKey, ITaxPayer taxPayer)
		{
			var controls = this.tableLayoutPanel4.Controls.Find(groupBoxKey, false);
			if (controls == null || controls.Length == 0) return;

			if (taxPayer == null)
			{
				controls[0].Visible = false;
				return;
			}

			controls[0].Visible = true;

			Control c = null;

			if (taxPayer is NaturalPerson)
				c = new NaturalPersonControl
				{
					Dock = DockStyle.Fill,
					Person = taxPayer as NaturalPerson,
				};

			if (taxPayer is LegalEntity)
				c = new LegalEntityControl
				{
					Dock = DockStyle.Fill,
					Entity = taxPayer as LegalEntity,
				};

			if (c != null)
			{
				GroupBox group = controls[0] as GroupBox;
				// Disposing a child removes it from the collection, so the loop runs backwards to
				// keep the remaining indices valid.
				for (int i = group.Controls.Count - 1; i >= 0; i--)
					if (group.Controls[i] is NaturalPersonControl || group.Controls[i] is LegalEntityControl)
						group.Controls[i].Dispose();
				group.Controls.Add(c);
				// The extra 25 pixels of height leave room for the group box caption above the
				// child's minimum size.
				group.ClientSize = new Size(c.MinimumSize.Width, c.MinimumSize.Height + 25);
			}
		}

		/// <summary>
		/// Maps each preview browser to the declaration whose HTML it currently shows.
		/// </summary>
		private readonly Dictionary<WebBrowser, IDeclaration> previewSources = new Dictionary<WebBrowser, IDeclaration>();

		private bool NeedsPreview(WebBrowser browser)
		{
			IDeclaration source;
			// True when the browser is empty, has never been filled, or was filled for a different
			// declaration object (reference comparison).
			return string.IsNullOrEmpty(browser.DocumentText) ||
				this.previewSources.TryGetValue(browser, out source) == false ||
				source != this.Declaration;
		}

		private void SetPreview(WebBrowser browser, string html)
		{
			browser.DocumentText = html;
			// Records the declaration current at the time of writing, which NeedsPreview later
			// compares against.
			this.previewSources[browser] = this.Declaration;
		}

		private void ShowCertificate_Click(object sender, EventArgs e)
		{
			if (this.Declaration != null && this.Declaration.Certificate != null)
			{
				X509Certificate2UI.DisplayCertificate(this.Declaration.Certificate, this.Handle);
			}
		}

		/// <summary>
		/// Transforms xml with the stylesheet given as text, also passing the whole XML as the
		/// "xmlinput" parameter. XsltSettings(true, true) enables document() and embedded script.
		/// On any exception the error is logged and whatever output was already written is
		/// returned, possibly an empty string; html is never null.
		/// </summary>
		private string GetHtmlFromXml(string xml, string xslt)
		{
			StringBuilder html = new StringBuilder();
			XmlWriter writer = null;
			XsltSettings scriptSettings;
			XmlReader reader = null;
			StringReader stringReader = null;

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);

				stringReader = new StringReader(xslt);
				reader = XmlReader.Create(stringReader);

				XslCompiledTransform xslTransform = new XslCompiledTransform(true);
				scriptSettings = new XsltSettings(true, true);

				xslTransform.Load(reader, scriptSettings, new XmlUrlResolver());

				writer = XmlWriter.Create(html);

				XsltArgumentList arg = new XsltArgumentList();
				arg.AddParam("xmlinput", string.Empty, doc.OuterXml);

				xslTransform.Transform(doc, arg, writer);
			}
			catch (Exception ex)
			{
				etdTrace.WriteToLog(ex);
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader = null;
				}

				if (stringReader != null)
				{
					stringReader.Close();
					stringReader = null;
				}

				if (writer != null)
				{
					writer.Close();
					writer = null;
				}

				scriptSettings = null;
			}

			return html == null ? null : html.ToString();
		}

		/// <summary>
		/// CheckDeclaration supplies a stylesheet base location, and "styl.xsl" is appended to it.
		/// Any failure after that, including loading the stylesheet through XmlUrlResolver, returns
		/// the connection-problem message; a missing stylesheet returns the XslNotFound message
		/// instead.
		/// </summary>
		private string GetHtmlFromXml(string xml)
		{
			StringBuilder html = new StringBuilder();

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xml);

				string xslt;
				if (DeclarationInFiles.CheckDeclaration(doc, out xslt) == false ||
					string.IsNullOrEmpty(xslt) == true)
					return ExceptionsRes.XslNotFound;

				xslt += "styl.xsl";

				XslCompiledTransform xslTransform = new XslCompiledTransform(true);
				xslTransform.Load(xslt, new XsltSettings(true, false), new XmlUrlResolver());

				using (XmlWriter writer = XmlWriter.Create(html))
				{
					XsltArgumentList arg = new XsltArgumentList();
					arg.AddParam("xmlinput", string.Empty, doc.OuterXml);

					xslTransform.Transform(doc, arg, writer);
				}

				// XmlWriter writes empty elements in self-closing form, and HTML parsers do not
				// treat a self-closing title as closed.
				html.Replace("<title />", "<title></title>");
				html.Replace("<title/>", "<title></title>");

				string text = html.ToString();

				// usuwanie ostatniego pustego znacznika sekcji
				// np.: <div class="lamstrone" />

				string section = @"<div class=""lamstrone"" />";
				int index = text.LastIndexOf(section);
				// Only the last occurrence is removed, and one at position 0 is left in place.
				if (index > 0)
					text = text.Remove(index, section.Length);

				text = AddPrintCssStyle(text);
				text = AddUpoReferenceNumber(text, this.Declaration);

				return text;
			}
			catch (Exception ex)
			{
				etdTrace.WriteToLog(ex);
				return ExceptionsRes.InternetConnectionProblem;
			}
		}

		private static string AddPrintCssStyle(string html)
		{
			const string css = "@media print {";
			int index = html.IndexOf(css);
			if (index > 0)
			{
				html = html.Insert(index + css.Length,
					"body, html{ margin: 0; padding:0; font-size: 9pt;} .podtytul {font-size:1.0em;} table {font-size: 1.1em;} h1 {font-size: 1.2em;} h2 {font-size: 1.15em;} h3 {font-size: 1.1em;} .kod-formularza {font-size: 1.7em;} .wypelniane {font-size: 1.0em;}");
			}
			return html;
		}

		private static string AddUpoReferenceNumber(string html, IDeclaration declaration)
		{
			if (declaration != null && string.IsNullOrEmpty(declaration.ReferenceNumber) == false)
			{
				int start = html.IndexOf("<div class=\"naglowek\">");
				if (start < 0)
					return html;
				// When no closing div follows, IndexOf returns -1 and end becomes 5, which is
				// below start whenever start exceeds 5, so the HTML is returned unchanged.
				int end = html.IndexOf("</div>", start) + "</div>".Length;
				if (end < start)
					return html;
				string section = html.Substring(start, end - start);

				string newSection = section.Replace("<table>", "<table style=\"width:100%; white-space:nowrap; border:0;\">");
				newSection = newSection.Replace("<td class=\"etykieta\">", "<td class=\"etykieta\" style=\"width:1%; white-space:nowrap;\">");
				newSection = newSection.Replace("<td class=\"wartosc\">", "<td class=\"wartosc\" style=\"width:1%; white-space:nowrap;\">");
				newSection = newSection.Replace("<td colspan=\"2\">", "<td colspan=\"2\" style=\"width:1%;\">");

				// The reference number HTML goes right after the first cell of the header section.
				int insertIndex = newSection.IndexOf("</td>") + "</td>".Length;
				newSection = newSection.Insert(insertIndex,
					string.Format(DeclarationInFilesRes.UpoRefNumberHtml, declaration.ReferenceNumber));

				// Replace swaps every identical copy of the header section, not only the first.
				return html.Replace(section, newSection);
			}
			return html;
		}

		/// <summary>
		/// Shows a wait cursor on the parent form while the selected tab's HTML is built.
		/// NeedsPreview is checked first, so fetching and transforming are skipped for a tab
		/// already filled for this declaration. Both XML tabs use the Resources.xml stylesheet, the
		/// UPO preview uses Resources.upo, and the declaration preview uses the declaration's own
		/// stylesheet. An error message returned instead of HTML is stored like any other result,
		/// so the tab does not retry for the same declaration.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			IWin32Window parentForm = null;

			var tabControl = sender as TabControl;
			if (tabControl != null && tabControl.Parent != null)
				parentForm = tabControl.Parent.FindForm();

			using (new SetCursorScope(parentForm, Cursors.WaitCursor))
			{
				if (this.tabControl1.SelectedTab == this.pageDeclarationXml)
				{
					string declaration;
					if (this.NeedsPreview(this.wbDeclaration) &&
						this.Declaration.GetDeclaration(out declaration).Success == true &&
						string.IsNullOrEmpty(declaration) == false)
						this.SetPreview(this.wbDeclaration, this.GetHtmlFromXml(declaration, Resources.xml));
				}
				else if (this.tabControl1.SelectedTab == this.pageDeclaration)
				{
					string declaration;
					if (this.NeedsPreview(this.wbDeclarationXsl) &&
						this.Declaration.GetDeclaration(out declaration).Success == true &&
						string.IsNullOrEmpty(declaration) == false)
						this.SetPreview(this.wbDeclarationXsl, this.GetHtmlFromXml(declaration));
				}
				else if (this.tabControl1.SelectedTab == this.pageUpoXml)
				{
					string upo;
					if (this.NeedsPreview(this.wbUPO) &&
						this.Declaration.GetUPO(out upo).Success == true &&
						string.IsNullOrEmpty(upo) == false)
						this.SetPreview(this.wbUPO,
							this.GetHtmlFromXml(upo, Resources.xml));
				}
				else if (this.tabControl1.SelectedTab == this.pageUpo)
				{
					string upo;
					if (this.NeedsPreview(this.wbUPO1) &&
						this.Declaration.GetUPO(out upo).Success == true &&
						string.IsNullOrEmpty(upo) == false)
						this.SetPreview(this.wbUPO1,
							this.GetHtmlFromXml(upo, Resources.upo));
				}
			}
		}
	}
}
