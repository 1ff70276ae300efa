using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using PrilaDex.Common.UI;
using PrilaDex.Charts.UI.Properties;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Drawing.Drawing2D;
using DevExpress.XtraTreeList.Columns;
using PrilaDex.Common.Localization;
using System.Reflection;
using DevExpress.XtraTreeList.StyleFormatConditions;

namespace PrilaDex.Charts.UI
{
    /// <summary>
    /// Help lookup for this control is driven by this attribute through
    /// eldelorHelper.ApplyHelpSettings, read back via HelpSettingsAttribute.
    /// </summary>
    [eldelorHelpSettings(Namespace = "eldelor.chm", HelpKeyWord = "170000")]
    public class ChartsListControl : SdcDevExpresControl, IkgwHelp
    {
        //Wrzucam wszystkie kartoteki
        List <string> lista_katalogow;
        /// <summary>
        /// Name of the folder picked in treeList1; a length below 1 or a value equal to
        /// StaleLista.NazwaRoota turns the folder filter off in treeList1_FocusedNodeChanged.
        /// </summary>
        string WybranyKatalog;

        /// <summary>
        /// Id of the chart and absolute column index of the last cell clicked in treeList2;
        /// treeList2_MouseDown compares them with the next click to spot a repeated click on the
        /// same cell, and -1 marks that nothing has been clicked since the last reset.
        /// </summary>
        private int rowFocused;
        private int colFocused;
        /// <summary>
        /// True while treeList2 has a focused node; enables the run toolbar buttons and run menu
        /// items.
        /// </summary>
        private bool RowSelected;
        /// <summary>
        /// Enables both delete commands; treeList2_FocusedNodeChanged sets it from the BuildIn and
        /// ReadOnly cells and IsSuperUser.
        /// </summary>
        private bool RowSelectedUsun;
        private bool ContexMenuZmienNazweWidoczne;
        /// <summary>
        /// Edit mode, entered when the Name column starts changing; while it is set,
        /// ManagenedButton hides the run and delete toolbar buttons and shows Save and Cancel.
        /// </summary>
        private bool isStateEdit;
        /// <summary>
        /// Backing field of appSesionData; assignments go through the property setter, which
        /// adjusts the session flags.
        /// </summary>
        private AppSessionData appPrivateSessionDate;


        #region Konstruktory

        /// <summary>
        /// Builds the control with a new AppSessionData(false). The session is assigned before
        /// InitializeComponent because ManagenedButton, called right after it, reads the session's
        /// button-visibility flags. No data is bound until ListData is set.
        /// </summary>
        public ChartsListControl()
        {
            isStateEdit = false;
            appSesionData = new AppSessionData(false);
            RowSelectedUsun = false;
            RowSelected = false;
            ContexMenuZmienNazweWidoczne = true;
            InitializeComponent();
            ManagenedButton();
            lista_katalogow = new List<string>();
            WybranyKatalog = "";
            initializeHelpProvider();
            rowFocused = -1;
            colFocused = -1;
        }

        /// <summary>
        /// Builds the control around a host session and list data. Setting ListData here binds the
        /// rows and builds the folder tree at once, and the Load handler builds the tree again.
        /// </summary>
        public ChartsListControl(ChartListData cd,AppSessionData SesionData)
        {
            isStateEdit = false;
            RowSelectedUsun = false;
            RowSelected = false;
            appSesionData = SesionData;
            ContexMenuZmienNazweWidoczne = true;
            InitializeComponent();
            ManagenedButton();
            rowFocused = -1;
            colFocused = -1;

            // When the active look-and-feel is the stock "DevExpress Style" skin, the application
            // skin assembly is registered and the skin named by the session's AppLineName becomes
            // the default, which affects every control that follows UserLookAndFeel.Default.
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveSkinName.Equals("DevExpress Style"))
            {
                DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.PrilaDex.PrilaDexSkin).Assembly);
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(SesionData.AppLineName);
            }
            
            ListData = cd;    
            // This reset comes after the ListData setter has already run PrepareListKat;
            // ChartsListControl_Load rebuilds the list and the selected folder afterwards.
            lista_katalogow = new List<string>();
            WybranyKatalog = "";
            initializeHelpProvider();
        }


        #endregion


        /// <summary>
        /// Maps the selection and edit flags onto both the toolbar and the context menu. Example: a
        /// focused built-in chart outside edit mode gives RowSelected true and RowSelectedUsun
        /// false, so the run commands are enabled while Delete stays visible but disabled. Entering
        /// edit mode hides Run, Run-for-all and Delete on the toolbar and shows Save and Cancel,
        /// while the context menu items keep their enabled state.
        /// </summary>
        private void ManagenedButton()
        {
            toolStripMenuItemUsun.Enabled = RowSelectedUsun;

            toolStripMenuItemWykonaj.Enabled = RowSelected;
            toolStripMenuItemWykonajAll.Enabled = RowSelected ;
    
           // Context menu visibility follows only the session flags. The appSesionData setter
           // clears WidocznyPrzyciskWykonajDlaZaznaczonych, so the run-for-selected item and
           // button stay hidden unless that flag is set again on the session afterwards.
           toolStripMenuItemWykonaj.Visible =  appSesionData.WidocznyPrzyciskWykonajDlaZaznaczonych;
           toolStripMenuItemWykonajAll.Visible = appSesionData.WidocznyPrzyciskWykonaj;
    
            barButtonItemUsun.Enabled = RowSelectedUsun;

            barButtonItemWykonajWszystkieWykresy.Enabled = RowSelected;
            barButtonItemWykonajWykres.Enabled = RowSelected;

            if (isStateEdit)
            {
                barButtonItemWykonajWszystkieWykresy.Visibility = BarItemVisibility.Never;
                barButtonItemWykonajWykres.Visibility = BarItemVisibility.Never;
                barButtonItemUsun.Visibility = BarItemVisibility.Never;
            }
            else
            {
                barButtonItemWykonajWszystkieWykresy.Visibility = appSesionData.WidocznyPrzyciskWykonaj ? BarItemVisibility.Always : BarItemVisibility.Never;
                barButtonItemWykonajWykres.Visibility = appSesionData.WidocznyPrzyciskWykonajDlaZaznaczonych ? BarItemVisibility.Always : BarItemVisibility.Never;
                barButtonItemUsun.Visibility = BarItemVisibility.Always;
            }

            // Save and Cancel are shown only in edit mode.
            barButtonItemAnauluj.Visibility = (isStateEdit) ? BarItemVisibility.Always : BarItemVisibility.Never;
            barButtonItemZapisz.Visibility = (isStateEdit) ? BarItemVisibility.Always : BarItemVisibility.Never;

        }
        
        /// <summary>
        /// Rebuilds the folder tree from the GroupName column of the bound rows, one node per
        /// distinct name in order of first appearance; for example, groups A, B, A give the nodes A
        /// and B. With fewer than two folders there is nothing to choose, so the left panel and the
        /// tree are hidden. Otherwise the first folder is focused, which lets
        /// treeList1_FocusedNodeChanged apply its filter. Any failure, including an unexpected data
        /// source type, is shown in a message box.
        /// </summary>
        private void PrepareListKat()
        {
            try
            {
                // The cast assumes the binding source holds a eldelorDataSet whose first table is the
                // lista table. Anything else throws and is reported by the catch below.
                eldelorDataSet dtst = (eldelorDataSet)this.listaBindingSource.DataSource;
 
                // Cleared in place so duplicate folder names are checked only against the current
                // rows.
                lista_katalogow.Clear();

                 //Czyszczenie drzewa z rotków
                treeList1.FocusedNode = null;
                treeList1.ClearNodes();

                // BeginUnboundLoad and EndUnboundLoad bracket the appends so the tree updates once
                // for the whole batch instead of once per node.
                treeList1.BeginUnboundLoad();
                
                foreach (eldelorDataSet.listaRow wl in (eldelorDataSet.listaDataTable)dtst.Tables[0])
                {
                    if (!lista_katalogow.Contains(wl.GroupName))
                    {
                        treeList1.AppendNode(new object[] { wl.GroupName }, null);
                        lista_katalogow.Add(wl.GroupName);
                    
                    }

                }

                treeList1.EndUnboundLoad();
                treeList1.ExpandAll();

                
               if (lista_katalogow.Count <2)
                {
                    splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
                    treeList1.Visible = false;
                }
                else 
                {
                    treeList1.Visible = true;
                    splitContainerControl1.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Both;
                    // SetFocusedNode raises FocusedNodeChanged when focus moves, and that handler
                    // also writes WybranyKatalog and sets the grid filter.
                    treeList1.SetFocusedNode(treeList1.Nodes[0]);
          WybranyKatalog = treeList1.Nodes[0].GetValue(0).ToString();
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BladWTrakciePrzygotowaniaOkna+e.Message);

            }
        }

        private void ChartsListControl_Load(object sender, EventArgs e)
        {
            //Preapre - katalogow i danych
            PrepareListKat();

        }

     
        //Zapisanie parametrów dla danych redukcyjnych
        private void ZapisanieWartosci(TreeListNode nod, TreeListColumn col)
        {
            // Rebuilds the whole chart record from the edited node, not just the changed cell, and
            // passes it to saveChangeCharData as XML together with the changed field name. Each
            // typed read falls back to false, an empty string, 0 or Guid.Empty when the cell holds
            // another type, for example DBNull. Only the Id is cast without a check, so a non-int
            // Id throws, the error is shown, and the edit is cancelled.
            try
            {
                //redukcja pol tekstowych
                int idc = (int)nod.GetValue(this.colid.AbsoluteIndex);

                ChartProperties cht = new ChartProperties();
                cht.Active = nod.GetValue(this.colactive.AbsoluteIndex) is Boolean ? (Boolean)nod.GetValue(this.colactive.AbsoluteIndex) : false;
                cht.ShowFilter = nod.GetValue(this.colFiltr.AbsoluteIndex) is Boolean ? (Boolean)nod.GetValue(this.colFiltr.AbsoluteIndex) : false;
                cht.Id = (int)nod.GetValue(this.colid.AbsoluteIndex);
                cht.Name = nod.GetValue(this.colname.AbsoluteIndex) is string ? (string)nod.GetValue(this.colname.AbsoluteIndex) : "";
                cht.GroupID.Name = nod.GetValue(this.colname_group.AbsoluteIndex) is string ? (string)nod.GetValue(this.colname_group.AbsoluteIndex) : "";
                cht.GroupID.Value = nod.GetValue(this.treeListColumnGroupId.AbsoluteIndex) is Int32 ? (Int32)nod.GetValue(this.treeListColumnGroupId.AbsoluteIndex) : 0;
                cht.BuildIn = nod.GetValue(this.treeListColumnBuildIn.AbsoluteIndex) is Boolean ? (Boolean)nod.GetValue(this.treeListColumnBuildIn.AbsoluteIndex) : false;
                cht.Type = nod.GetValue(this.coltypZG.AbsoluteIndex) is Int32 ? (Int32)nod.GetValue(this.coltypZG.AbsoluteIndex) : 0;
                cht.UserId.Value = nod.GetValue(this.coluser_id.AbsoluteIndex) is Int32 ? (Int32)nod.GetValue(this.coluser_id.AbsoluteIndex) : 0;
                cht.UserId.Name = nod.GetValue(this.treeListColumnOwnerUser.AbsoluteIndex) is string ? (string)nod.GetValue(this.treeListColumnOwnerUser.AbsoluteIndex) : "";
                cht.Description = nod.GetValue(this.treeListColumnDescription.AbsoluteIndex) is string ? (string)nod.GetValue(this.treeListColumnDescription.AbsoluteIndex) : "";
                cht.Guid = nod.GetValue(this.treeListColumnGuid.AbsoluteIndex) is Guid ? (Guid)(nod.GetValue(this.treeListColumnGuid.AbsoluteIndex)) : Guid.Empty;
                cht.Private = nod.GetValue(this.treeListColumnPrivate.AbsoluteIndex) is Boolean ? (Boolean)nod.GetValue(this.treeListColumnPrivate.AbsoluteIndex) : false;
                cht.ReadOnly = nod.GetValue(this.treeListColumnReadOnly.AbsoluteIndex) is Boolean ? (Boolean)nod.GetValue(this.treeListColumnReadOnly.AbsoluteIndex) : false;

                // The payload wraps the properties in a ChartDescriptionDataXML with version 1.0
                // and an AppFilter whose Data and TextDescription are empty strings, not null.
                ChartDescriptionDataXML ddxml = new ChartDescriptionDataXML();
                ddxml.ChartProperties = cht;
                ddxml.Version = 1.0;
                ddxml.AppFilter = new AppFilter();
                ddxml.AppFilter.Data = "";
                ddxml.AppFilter.TextDescription = "";

                // ChartDataEventArgs carries the chart Id and the FieldName of the edited column,
                // so the handler can tell which property changed.
                ChartDataEventArgs chde = new ChartDataEventArgs(cht.Id);
                chde.NazwaZmienionegoPola = col.FieldName;

                MemoryStream redStream = new MemoryStream();
                XmlWriter writer = XmlWriter.Create(redStream);
                XmlSerializer ser = new XmlSerializer(typeof(ChartDescriptionDataXML));
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();

                ser.Serialize(writer, ddxml, ns);
                // Closing the writer flushes the serialized XML into the MemoryStream; with the
                // default XmlWriter settings the stream itself stays open.
                writer.Close();

                // Rewinding to 0 lets the handler read the XML from the start; without it the
                // stream would sit at its end and read as empty.
                redStream.Position = 0;
                chde.XmlData = redStream;

                // With no handler attached the user gets an error and the method returns without
                // ending or cancelling the edit.
                if (saveChangeCharData == null)
                {
                    System.Windows.Forms.MessageBox.Show(Komunikaty.BrakPodpietejObslugiZapisuDanych, Komunikaty.WynikOperacjiNaglowek + Komunikaty.ZapisWykresuNaglowek, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }

                SaveChartDataResult sdr = saveChangeCharData(this, chde);

                // A Status above 0 counts as failure and rolls the cell back; 0 or below commits
                // the edit. Either way the result is shown afterwards.
                if (sdr.Status > 0)
                {
                    treeList2.CancelCurrentEdit();
                }
                else 
                {
                    treeList2.EndCurrentEdit();
                }

                MessageBoxCharResult.Show(Komunikaty.ZapisywanieWartosci, sdr, Komunikaty.ZapisywanieWartosci);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                treeList2.CancelCurrentEdit();

            }
        }

        #region Właściwości UI
               
        
        /// <summary>
        /// The getter wraps whatever DataSet is currently bound, so each read returns a new
        /// ChartListData over that same DataSet. The setter uses value.Data when it holds at least
        /// one table and otherwise reads value.DataXML. In both cases it ends by rebuilding the
        /// folder tree. The value itself is dereferenced at once, so it must not be null.
        /// </summary>
        public ChartListData ListData
        {
            get 
            {
                return new ChartListData(((System.Data.DataSet)this.listaBindingSource.DataSource), null); 
            }
            set 
            {
                if (value.Data == null || value.Data.Tables.Count == 0)
                {
                    // z XML
                    eldelorDataSet dsl = new eldelorDataSet();
                    ChartListDescription cList = new ChartListDescription();

                    // na podstawie xml uzupełnienie dataset data - lista
                    XmlSerializer ser = new XmlSerializer(typeof(ChartListDescription));
                    if (value.DataXML != null)
                    {

                        try
                        {
                            // The using block disposes the caller's XML stream after reading, so
                            // that stream can be read only once.
                            using (value.DataXML)
                            {
                                cList = ser.Deserialize(value.DataXML) as ChartListDescription; 
                            }
                        }
                        catch (Exception e) 
                        {
                            // A malformed document is only written to the console, and cList keeps
                            // the instance created above.
                            Console.WriteLine(e.Message);
                        }
                        
                        
                    }

                    // The binding source is switched only when a list was read; otherwise the data
                    // bound before stays in place and only the folder tree is rebuilt.
                    if (cList != null && cList.ChartsLists != null)
                    {
                        // The arguments follow the parameter order of the typed lista table's
                        // AddlistaRow, which differs from the ChartProperties layout; for example,
                        // GroupID.Name comes second and Private comes last.
                        foreach (ChartProperties cLdes in cList.ChartsLists.ChartDescriptionList)
                        {
                            // id, katalog, nazwa, aktywny, wbudowany, type
                            dsl.lista.AddlistaRow(cLdes.Id, cLdes.GroupID.Name, cLdes.Name, cLdes.Active, cLdes.BuildIn, cLdes.Type, cLdes.ShowFilter, cLdes.UserId.Value, cLdes.GroupID.Value, cLdes.UserId.Name, cLdes.Guid, cLdes.Description, cLdes.ReadOnly,cLdes.Private);
                        }
                        // BeginUpdate and EndUpdate keep treeList2 from repainting while its data
                        // source is swapped.
                        treeList2.BeginUpdate();
                        listaBindingSource.DataSource = dsl;
                        treeList2.EndUpdate();

                    }

                }
                else 
                {
                    listaBindingSource.DataSource = value.Data;
                }

                // Folder state is reset before PrepareListKat fills it from the new rows.
                lista_katalogow = new List<string>();
                WybranyKatalog = "";
                
                PrepareListKat();

            }
        }

        
        /// <summary>
        /// The setter stores the session and then clears its WidocznyPrzyciskWykonajDlaZaznaczonych
        /// flag, so the run-for-selected commands start hidden after every assignment.
        /// </summary>
        public AppSessionData appSesionData
        {
            get { return appPrivateSessionDate;}
            set { 
                    appPrivateSessionDate = value;
                    appPrivateSessionDate.WidocznyPrzyciskWykonajDlaZaznaczonych = false;
                    }
        }

        /// <summary>
        /// Passes through to the session's IsSuperUser; treeList2_FocusedNodeChanged uses it to
        /// allow deleting charts that are read-only but not built-in.
        /// </summary>
        public bool IsSuperUser
        {
            get
            {
                return this.appSesionData.IsSuperUser;
            }
            set
            {
               appSesionData.IsSuperUser = value;
            }
        }


        #endregion

        #region Obsługa edytora

        /// <summary>
        /// Handlers supplied by the host, each receiving a ChartDataEventArgs with the chart Id.
        /// Every command checks its handler for null first and shows an error instead of raising
        /// the event.
        /// </summary>
        public event RunChartEventHandler<ChartDataEventArgs> runChartData;
        public event RunForAllChartEventHandler<ChartDataEventArgs> runChartForAllData;
        public event RemoveChartEventHandler <ChartDataEventArgs> removeChartFiltrData;
        /// <summary>
        /// The save and remove handlers return a result whose Status decides the outcome: remove
        /// deletes the node only on Status 0, and save commits the edit unless Status is above 0.
        /// </summary>
        public event SaveChangeChartEventHandler<ChartDataEventArgs> saveChangeCharData;

        /// <summary>
        /// When subscribed, Close replaces the default closing of the parent form in OnClose.
        /// </summary>
        public event EventHandler Close;
        
        private void initializeHelpProvider()
        {
            eldelorHelper.ApplyHelpSettings(this);
        }

        public System.Windows.Forms.HelpProvider HelpProvider
        {
            get { return this.lzgHelpProvider; }
        }

        public eldelorHelpSettingsAttribute[] HelpSettingsAttribute
        {
            get
            {
                return this.GetType().GetCustomAttributes(typeof(eldelorHelpSettingsAttribute), true) as eldelorHelpSettingsAttribute[];
            }
        }

        /// <summary>
        /// Metoda wywoływana podczas zamykania okna
        /// </summary> 
        public virtual void OnClose(DialogResult dialogResult)
        {
            // Subscribers to Close take over the closing, and dialogResult is then ignored.
            // Without subscribers the parent form receives dialogResult and is closed. A control
            // with no parent form does nothing.
            if (this.Close != null)
            {
                this.Close(this, new EventArgs());
            }
            else
            {
                if (this.ParentForm != null)
                {
                    this.ParentForm.DialogResult = dialogResult;
                    this.ParentForm.Close();
                }
            }
        }

        /// <summary>
        /// Meant to be attached to the host form's FormClosing and Load events; only a Form sender
        /// is handled, and any other sender is ignored.
        /// </summary>
        public void OnFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (sender is Form)
            {
                saveUISettings(sender as Form);
            }

        }

        public void OnFormLoad(object sender, EventArgs e)
        {
            if (sender is Form)
            {
                loadUISettings(sender as Form);
            }
        }

        /// <summary>
        /// Writes the form's bounds and state to LZGUIConf.xml in the folder given by
        /// Resources.UIConfigDirectoryPath, a format string whose placeholder receives the local
        /// application data path; the file name is appended before formatting. The directory is
        /// created first, and any I/O error is shown to the user instead of stopping the close.
        /// </summary>
        private void saveUISettings(Form form)
        {
            try
            {
                if (!Directory.Exists(String.Format(Resources.UIConfigDirectoryPath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData))))
                {
                    Directory.CreateDirectory(String.Format(Resources.UIConfigDirectoryPath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)));
                }
                XElement LZGUIConfig = new XElement("LZGUIConfig");
                int x, y, width, height;
                // When the form is maximized or minimized, RestoreBounds holds the normal-state
                // bounds, so those are saved instead of the maximized or minimized size.
                if (form.WindowState.Equals(FormWindowState.Normal))
                {
                    x = form.Location.X;
                    y = form.Location.Y;
                    width = form.Size.Width;
                    height = form.Size.Height;
                }
                else
                {
                    x = form.RestoreBounds.Location.X;
                    y = form.RestoreBounds.Location.Y;
                    width = form.RestoreBounds.Size.Width;
                    height = form.RestoreBounds.Size.Height;
                }
                XElement Size = new XElement("Size");
                Size.Add(new XElement("Width", width));
                Size.Add(new XElement("Height", height));
                LZGUIConfig.Add(Size);
                XElement Location = new XElement("Location");
                Location.Add(new XElement("X", x));
                Location.Add(new XElement("Y", y));
                LZGUIConfig.Add(Location);
                // The state is stored as the enum name, for example Maximized, which
                // loadUISettings parses back with Enum.TryParse.
                LZGUIConfig.Add(new XElement("FormWindowState", form.WindowState));

                var configDoc = new XDocument();
                configDoc.Add(LZGUIConfig);
                configDoc.Save(String.Format(Resources.UIConfigDirectoryPath + "LZGUIConf.xml", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)));

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Restores what saveUISettings wrote, and only when the file exists. Location and Size are
        /// applied before WindowState, so a form restored as maximized returns to the saved normal
        /// bounds. A missing element or a non-numeric value throws and is shown, and whatever was
        /// applied before the error stays.
        /// </summary>
        private void loadUISettings(Form form)
        {
            try
            {
                if (System.IO.File.Exists(String.Format(Resources.UIConfigDirectoryPath + "LZGUIConf.xml", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData))))
                {
                    XElement configDoc = XDocument.Load(String.Format(Resources.UIConfigDirectoryPath + "LZGUIConf.xml", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData))).Element("LZGUIConfig");
                    XElement Location = configDoc.Element("Location");
                    Point ini_point = new Point(Convert.ToInt32(Location.Element("X").Value), Convert.ToInt32(Location.Element("Y").Value));
                    form.Location = ini_point;
                    XElement Size = configDoc.Element("Size");
                    System.Drawing.Size ini_size = new System.Drawing.Size(Convert.ToInt32(Size.Element("Width").Value), Convert.ToInt32(Size.Element("Height").Value));
                    form.Size = ini_size;
                    // Any negative coordinate, or an X above the virtual screen width minus 10
                    // (likewise Y against the height), counts as off screen. The form is then
                    // recentered on its parent, or on the virtual screen when it has none.
                    // Example: on a 1920x1080 virtual screen at 0,0, an 800x600 form saved at X
                    // 2500 moves to 560, 240.
                    if (form.Location.X < 0 || form.Location.Y < 0 ||
                    form.Location.X > SystemInformation.VirtualScreen.Width - 10 ||
                    form.Location.Y > SystemInformation.VirtualScreen.Height - 10)
                    {
                        //na podstawie wymiarów szerokości rodzica
                        if (form.Parent != null)
                        {
                            //ustawienie formatki pośrodku formatki rodzica
                            form.Location = new Point(form.Parent.Location.X + (form.Parent.Width / 2 - form.Width / 2),
                                form.Parent.Location.Y + (form.Parent.Height / 2 - form.Height / 2));
                        }
                        else
                        {
                            //ustawienie formatki pośrodku ekranu
                            form.Location = new Point(SystemInformation.VirtualScreen.X + (SystemInformation.VirtualScreen.Width / 2 - form.Width / 2),
                                                    SystemInformation.VirtualScreen.Y + (SystemInformation.VirtualScreen.Height / 2 - form.Height / 2));
                        }

                        // Recentering a form larger than its parent or the screen gives negative
                        // coordinates, which are clamped to 0 per axis; for example, a 2400-wide
                        // form on a 1920-wide screen gets X -240 and is moved to 0.
                        if (form.Location.X < 0 && form.Location.Y < 0)
                        {
                            form.Location = new Point(0, 0);
                        }
                        else
                        {
                            if (form.Location.X < 0)
                            {
                                form.Location = new Point(0, form.Location.Y);
                            }
                            else if (form.Location.Y < 0)
                            {
                                form.Location = new Point(form.Location.X, 0);
                            }
                        }

                    }
                    FormWindowState fws;
                    // A stored state that does not parse is skipped, and the form keeps its
                    // current state.
                    if (Enum.TryParse<FormWindowState>(configDoc.Element("FormWindowState").Value, out fws))
                    {
                        form.WindowState = fws;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #endregion

        #region Zdarzenia UI

        /// <summary>
        /// Switches the chart grid to the chosen folder. The repeated-click memory is reset and
        /// every column is made read-only, so editing starts again only through
        /// treeList2_MouseDown. An empty name or StaleLista.NazwaRoota turns filtering off; any
        /// other name adds one NotEquals condition on the StaleLista.Grupowanie column.
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            Cursor oldCurs = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                 if (e.Node != null)
                {
                    //wybrany - katalog z miejścem w strukturze

                    WybranyKatalog = e.Node.GetValue(0).ToString();

                    rowFocused = -1;
                    colFocused = -1;

                    // Clearing first keeps conditions from earlier folders from piling up.
                    treeList2.FilterConditions.Clear();

                    if (WybranyKatalog.Length < 1 || WybranyKatalog.CompareTo(StaleLista.NazwaRoota) == 0)
                    {
                        treeList2.OptionsBehavior.EnableFiltering = false;
                    }
                    else
                    {
                        treeList2.OptionsBehavior.EnableFiltering = true;

                        String s = WybranyKatalog;
                        TreeListColumn colf = treeList2.Columns[StaleLista.Grupowanie];
                        // TreeList filter conditions hide the nodes they match, so a NotEquals
                        // condition leaves only the rows of the chosen folder visible.
                        treeList2.FilterConditions.Add(new FilterCondition(FilterConditionEnum.NotEquals, colf, s));

                    }

                    foreach (TreeListColumn tc in treeList2.Columns)
                    {
                        tc.OptionsColumn.AllowEdit = false;
                    }

                }

                // Edit mode is dropped even when e.Node is null.
                this.isStateEdit = false;
            }
            catch (Exception ez)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BladZmianyKatalogu +ez.Message);
            }

            // The cursor is restored after the catch, so an error does not leave the wait cursor
            // showing.
            System.Windows.Forms.Cursor.Current = oldCurs;
        }

        /// <summary>
        /// Runs before treeList2 moves focus and records in ContexMenuZmienNazweWidoczne whether
        /// the target row is built-in or read-only. The (bool) unboxing throws when either cell is
        /// not a Boolean, for example DBNull, and the exception is only shown.
        /// </summary>
        private void treeList2_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            try 
            {
                if (e.CanFocus && e.Node != null)
                {
                    if ((bool)e.Node.GetValue(this.treeListColumnBuildIn.AbsoluteIndex) || (bool)e.Node.GetValue(this.treeListColumnReadOnly.AbsoluteIndex))
                    {
                        //bez Nazwy edycji
                        ContexMenuZmienNazweWidoczne = false;
                    }
                    else
                    {
                        ContexMenuZmienNazweWidoczne = true;
                    }
                }
            }
            catch(Exception ez)
            {
                System.Windows.Forms.MessageBox.Show("BeforeFocusedNode"+ez.Message);
            }
        }

        /// <summary>
        /// Each committed cell change is saved at once through ZapisanieWartosci; then edit mode
        /// ends and the buttons are refreshed, whatever the save result.
        /// </summary>
        private void treeList2_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            //1. Pobranie danych spod wiersza.
            //2. Wyzwolenia zdażenia do zapisy.
            ZapisanieWartosci(e.Node, e.Column);  
            this.isStateEdit = false;
            this.ManagenedButton();

        }

        /// <summary>
        /// Derives the delete permission from the newly focused row: built-in charts can never be
        /// deleted, and other charts can when the user is a super user or the row is not read-only.
        /// Example: ReadOnly true and BuildIn false allow deletion only for a super user. When no
        /// row is focused, both run and delete are disabled.
        /// </summary>
        private void treeList2_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            Cursor oldCurs = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                RowSelected = e.Node != null;
                isStateEdit = false;
                

                if (RowSelected)
                {
                    //realizujesz zawsze wykres z katalogu wbudowanego, doodatkowo TYLKO jako superUser z prawami do realizacji odczytu - standardowo brak - odebrane!!
                    if ((bool)e.Node.GetValue(this.treeListColumnBuildIn.AbsoluteIndex))
                    {
                        RowSelectedUsun = false;
                    }
                    else
                    {
                        RowSelectedUsun = IsSuperUser || !(bool)e.Node.GetValue(this.treeListColumnReadOnly.AbsoluteIndex);
                    }
                    ContexMenuZmienNazweWidoczne = RowSelectedUsun;
                }
                else
                {
                    RowSelectedUsun = false;
                    ContexMenuZmienNazweWidoczne = false;
                }

                ManagenedButton();
            }
            catch(Exception ez)
            {
                System.Windows.Forms.MessageBox.Show("FocusedNodeChanged"+ez.Message);
            }
            System.Windows.Forms.Cursor.Current = oldCurs;
        }
     
        /// <summary>
        /// Picks the row icon from imageCollection1 by index: 0 for built-in, 1 for read-only, 2
        /// for the rest. Built-in wins when both flags are set.
        /// </summary>
        private void treeList2_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            try 
            {
                if (e.Node != null)
                {
                    
                        if (e.Node != null && (bool)e.Node.GetValue(this.treeListColumnBuildIn.AbsoluteIndex))
                        {
                            e.NodeImageIndex = 0;
                        }
                        else if ((bool)e.Node.GetValue(this.treeListColumnReadOnly.AbsoluteIndex))
                        {
                            e.NodeImageIndex = 1;
                        }
                        else
                        {
                            e.NodeImageIndex = 2;
                        }
                
                }
            }
            catch(Exception ez)
            {
                System.Windows.Forms.MessageBox.Show("treeList2_GetSelectImage"+ez.Message);
            }
        }

        /// <summary>
        /// Selects the clicked row alone and decides which columns may be edited before the editor
        /// opens; with ShowEditorOnMouseUp the editor appears on mouse up, after this handler.
        /// Built-in or read-only rows allow only the Active and ShowFilter check boxes. Other rows
        /// allow every column, but Name only on a repeated click. Example: the first click on the
        /// Name cell of chart 7 stores 7 and the column index, and the next click on that same cell
        /// finds both equal and opens Name for editing.
        /// </summary>
        private void treeList2_MouseDown(object sender, MouseEventArgs e)
        {
            Cursor oldCurs = System.Windows.Forms.Cursor.Current ;
            System.Windows.Forms.Cursor.Current  = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                TreeListHitInfo hitInfo =  treeList2.CalcHitInfo(new Point(e.X, e.Y));
                if (hitInfo.Node != null && hitInfo.Column != null)
                {
                    treeList2.Selection.Clear();
                    hitInfo.Node.Selected = true;
                    treeList2.Selection.Add(hitInfo.Node);

                    // A double click here is any second click on the same chart Id and column,
                    // with no time limit; a click on another cell in between overwrites the stored
                    // pair.
                    bool isDoblclic = (rowFocused == (int)hitInfo.Node.GetValue(this.colid.AbsoluteIndex) 
                        && colFocused == hitInfo.Column.AbsoluteIndex);

                    // The Id cell must hold an int; otherwise the cast throws and the message box
                    // reports the error.
                    rowFocused = (int)hitInfo.Node.GetValue(this.colid.AbsoluteIndex);
                    colFocused = hitInfo.Column.AbsoluteIndex;

                    if ((bool)hitInfo.Node.GetValue(this.treeListColumnBuildIn.AbsoluteIndex) || (bool)hitInfo.Node.GetValue(this.treeListColumnReadOnly.AbsoluteIndex))
                    {
                        foreach (TreeListColumn tc in treeList2.Columns)
                        {
                            if (tc.AbsoluteIndex != colactive.AbsoluteIndex && tc.AbsoluteIndex != colFiltr.AbsoluteIndex)
                            {
                                tc.OptionsColumn.AllowEdit = false;
                            }
                            else
                            {
                                tc.OptionsColumn.AllowEdit = true;
                            }
                            
                        }


                    }
                    else
                    {
                        foreach (TreeListColumn tc in treeList2.Columns)
                        {
                            if (colname.AbsoluteIndex == tc.AbsoluteIndex)
                            {
                                if (isDoblclic)
                                {
                                    tc.OptionsColumn.AllowEdit = true;
                                }
                                else
                                {
                                    tc.OptionsColumn.AllowEdit = false;
                                }
                            }
                            else
                            {
                                tc.OptionsColumn.AllowEdit = true;
                            }

                        }
                    }
                }
            }
            catch (Exception ez)
            {
                System.Windows.Forms.MessageBox.Show("treeList2_MouseDown "+ez.Message);
            }

            System.Windows.Forms.Cursor.Current = oldCurs;
        }

        /// <summary>
        /// Deletes the focused chart after a Yes/No prompt and always ends by showing a result box.
        /// The result has Status 2 when no row is focused and Status 1 when an exception occurs;
        /// otherwise it is what the handler returned, or the default result when the user answers
        /// No.
        /// </summary>
        private void toolStripMenuItemUsun_Click(object sender, EventArgs e)
        {
            if (removeChartFiltrData == null)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BrakPopieciaObslugiRealizacjiUsuniecia);
                return;
            }

            SaveChartDataResult sdr = new SaveChartDataResult();

            try
            {
                if (this.treeList2.FocusedNode != null && this.treeList2.FocusedNode.Focused )
                {
                    // The grid is focused before Selection[0] is read; an empty selection throws
                    // and is reported as Status 1.
                    this.treeList2.Select();
                    int idSlownika = (int)this.treeList2.Selection[0].GetValue(this.colid.AbsoluteIndex);

                    DialogResult drr = System.Windows.Forms.MessageBox.Show(Komunikaty.PytanieCzyUsunąć, Komunikaty.PytanieUsuwanieNaglowek, System.Windows.Forms.MessageBoxButtons.YesNo);

                    if (drr == DialogResult.Yes)
                    {
                        // usuwanie elementów
                        sdr = (SaveChartDataResult)removeChartFiltrData(this, new ChartDataEventArgs((int)this.treeList2.FocusedNode.GetValue(this.colid.AbsoluteIndex)));
                        // The row is removed from the grid only on Status 0, so the grid keeps
                        // every chart the handler did not report as deleted.
                        if (sdr.Status == 0)
                        {
                            treeList2.DeleteNode(this.treeList2.FocusedNode);
                        }

                    }
                }
                else
                {
                    sdr.ErrorDescription = Komunikaty.UswanieNieWybranyWykres;
                    sdr.Status = 2;
                }

            }
            catch (Exception ez)
            {
                sdr.ErrorDescription = Komunikaty.BladUsunieciaWykresu + ez.Message;
                sdr.Status = 1;
            }

            MessageBoxCharResult.Show(Komunikaty.NagłowekUsuwanie, sdr, Komunikaty.NagłowekUsuwanie);
        }

        /// <summary>
        /// Toolbar version of toolStripMenuItemUsun_Click. It needs only a focused node, without
        /// the FocusedNode.Focused check, and reads Selection[0] through the node Id instead of a
        /// cell value.
        /// </summary>
        private void barButtonItemUsun_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (removeChartFiltrData == null)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BrakPopieciaObslugiRealizacjiUsuniecia, Komunikaty.WynikOperacjiNaglowek + Komunikaty.PytanieUsuwanieNaglowek, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            SaveChartDataResult sdr = new SaveChartDataResult();

            try
            {
                if (this.treeList2.FocusedNode != null)
                {
                    int idSlownika = this.treeList2.Selection[0].Id;

                    DialogResult drr = System.Windows.Forms.MessageBox.Show(Komunikaty.PytanieCzyUsunąć, Komunikaty.PytanieUsuwanieNaglowek, System.Windows.Forms.MessageBoxButtons.YesNo);

                    if (drr == DialogResult.Yes)
                    {
                        // usuwanie elementów
                        sdr = (SaveChartDataResult)removeChartFiltrData(this, new ChartDataEventArgs((int)this.treeList2.FocusedNode.GetValue(this.colid.AbsoluteIndex)));

                        if (sdr.Status == 0)
                        {
                            treeList2.DeleteNode(this.treeList2.FocusedNode);
                        }
                    }
                }
                else
                {
                    sdr.ErrorDescription = Komunikaty.UswanieNieWybranyWykres;
                    sdr.Status = 2;
                }
            }
            catch (Exception ez)
            {
                sdr.ErrorDescription = Komunikaty.BladUsunieciaWykresu + ez.Message;
                sdr.Status = 1;
            }

            MessageBoxCharResult.Show(Komunikaty.NagłowekUsuwanie, sdr, Komunikaty.NagłowekUsuwanie);
        }

        /// <summary>
        /// Raises runChartData with the focused chart's Id. In dialog mode OnClose(DialogResult.OK)
        /// runs first, so the host is closed or notified before the chart event fires.
        /// </summary>
        private void barButtonItemWykonajWykres_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (runChartData == null)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BrakPodpieciaObslugiRealizujacejWykres, Komunikaty.WynikOperacjiNaglowek + Komunikaty.WykonanieWykresu, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            try
            {
               
                if (treeList2.FocusedNode != null)
                {
                    if (this.appSesionData.IsDialog)
                    {
                        this.OnClose(DialogResult.OK);
                    }

                    runChartData(this, new ChartDataEventArgs((int)this.treeList2.FocusedNode.GetValue(this.colid.AbsoluteIndex)));
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Komunikaty.NieWybranyZostalWykresDoWyswietlenia,Komunikaty.WynikOperacjiNaglowek+Komunikaty.WyswietlanieWykresu,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BladUruchomieniaWykresu+ex.Message);
            }

        }

        /// <summary>
        /// Context menu version: it also requires FocusedNode.Focused, and it reports a missing
        /// selection as a Status 2 result instead of an information box.
        /// </summary>
        private void toolStripMenuItemWykonaj_Click(object sender, EventArgs e)
        {
            if (runChartData == null)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BrakPodpieciaObslugiRealizujacejWyswWykresu, Komunikaty.WynikOperacjiNaglowek + Komunikaty.WyswietlanieWykresu, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            if (this.treeList2.FocusedNode != null && this.treeList2.FocusedNode.Focused)
            {
                try
                {
                    if (this.appSesionData.IsDialog)
                    {
                        this.OnClose(DialogResult.OK);
                    }

                    runChartData(this, new ChartDataEventArgs((int)this.treeList2.FocusedNode.GetValue(this.colid.AbsoluteIndex)));
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(Komunikaty.BladUruchomieniaWykresu + ex.Message);
                }
            }
            else
            {
                SaveChartDataResult sdr = new SaveChartDataResult();
                sdr.ErrorDescription = Komunikaty.NieWybranyZostalWykresDoWyswietlenia;
                sdr.Status = 2;

                MessageBoxCharResult.Show(Komunikaty.WykonanieWykresu, sdr, Komunikaty.WykonanieWykresu);
            }
        }

        /// <summary>
        /// Same flow as barButtonItemWykonajWykres_ItemClick, but it raises runChartForAllData; the
        /// focused chart's Id is still passed.
        /// </summary>
        private void barButtonItemWykonajWszystkieWykresy_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (runChartForAllData == null)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BrakPodpietejObslugiRealizujacejWyswWykresuWybranychElementow, Komunikaty.WynikOperacjiNaglowek + Komunikaty.WyswietlanieWykresu, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            try
            {
                if (this.treeList2.FocusedNode != null)
                {
                    if (this.appSesionData.IsDialog)
                    {
                        this.OnClose(DialogResult.OK);
                    }

                    runChartForAllData(this, new ChartDataEventArgs((int)this.treeList2.FocusedNode.GetValue(this.colid.AbsoluteIndex)));
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Komunikaty.NieWybranoWykresowDoWysw, Komunikaty.WynikOperacjiNaglowek + Komunikaty.WyswietlanieWykresu, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BladUruchomieniaWykresu + ex.Message);
            }
        }

        /// <summary>
        /// Context menu version of the run-for-all button, with the same focus check and Status 2
        /// result as toolStripMenuItemWykonaj_Click.
        /// </summary>
        private void toolStripMenuItemWykonajAll_Click(object sender, EventArgs e)
        {
            if (runChartForAllData == null)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BrakPodpietejObslugiRealizujacejWyswWykresuWybranychElementow, Komunikaty.WynikOperacjiNaglowek + Komunikaty.WyswietlanieWykresu, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            if (this.treeList2.FocusedNode != null && this.treeList2.FocusedNode.Focused)
            {
                try
                {
                    if (this.appSesionData.IsDialog)
                    {
                        this.OnClose(DialogResult.OK);
                    }

                    runChartForAllData(this, new ChartDataEventArgs((int)this.treeList2.FocusedNode.GetValue(this.colid.AbsoluteIndex)));
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(Komunikaty.BladUruchomieniaWykresu + ex.Message);
                }
            }
            else
            {
                SaveChartDataResult sdr = new SaveChartDataResult();
                sdr.ErrorDescription = Komunikaty.NieWybranoWykresowDoWysw;
                sdr.Status = 2;

                MessageBoxCharResult.Show(Komunikaty.WykonanieWykresu, sdr, Komunikaty.WykonanieWykresu);
            }
        }

        /// <summary>
        /// PostEditor pushes the open editor's value into the cell; the resulting CellValueChanged
        /// runs ZapisanieWartosci, which does the actual save and leaves edit mode.
        /// </summary>
        private void barButtonItemZapisz_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                this.treeList2.PostEditor();

            }
            catch (Exception ez)
            {
                System.Windows.Forms.MessageBox.Show(Komunikaty.BladZapisWykresu+ez.Message);
            }
        }

        /// <summary>
        /// Discards the pending cell edit and leaves edit mode, so the run and delete buttons come
        /// back.
        /// </summary>
        private void barButtonItemAnauluj_ItemClick(object sender, ItemClickEventArgs e)
        {
            // anulowanie zmian.
            this.treeList2.CancelCurrentEdit();

            this.isStateEdit = false;
            this.ManagenedButton();
        }

        /// <summary>
        /// Button state is recomputed before repainting, so a host that calls Refresh after
        /// changing session flags sees them applied.
        /// </summary>
        public override void Refresh()
        {
            ManagenedButton();
            base.Refresh();

        }

        /// <summary>
        /// Only edits of the Name column enter edit mode; check box changes are saved directly by
        /// CellValueChanged without showing Save and Cancel. Once edit mode is on, later changes
        /// are ignored here until the edit is saved or cancelled.
        /// </summary>
        private void treeList2_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (!isStateEdit)
            {
                if (e.Column.AbsoluteIndex == this.colname.AbsoluteIndex)
                {
                    isStateEdit = true;
                }
                else
                {
                    isStateEdit = false;
                }

                this.ManagenedButton();
            }

        }


        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the components container; Control.Dispose in the base class releases the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
               
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Connects dataSet1's lista table to treeList2; ListData replaces its DataSource, and
        /// PrepareListKat expects that source to be an eldelorDataSet.
        /// </summary>
        private System.Windows.Forms.BindingSource listaBindingSource;
        private eldelorDataSet dataSet1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemZapisz;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAnauluj;
        private DevExpress.XtraBars.BarButtonItem barButtonItemWykonajWykres;
        private DevExpress.XtraBars.BarButtonItem barButtonItemWykonajWszystkieWykresy;
        private DevExpress.XtraBars.BarButtonItem barButtonItemUsun;
        /// <summary>
        /// Row icons for treeList2, picked by index in treeList2_GetSelectImage.
        /// </summary>
        private DevExpress.Utils.ImageCollection imageCollection1;
        /// <summary>
        /// Chart grid bound to listaBindingSource; the folder and mouse handlers rewrite its
        /// columns' AllowEdit flags at run time.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList2;
        /// <summary>
        /// Cells are read through each column's AbsoluteIndex, so the lookups do not depend on
        /// which columns are visible.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn colid;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colname_group;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colname;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colactive;
        private DevExpress.XtraTreeList.Columns.TreeListColumn coltypZG;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colFiltr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn coluser_id;
        /// <summary>
        /// Folder tree, filled unbound by PrepareListKat through its single Katalog column.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditName;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnReadOnly;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnGroupId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnOwnerUser;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnGuid;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDescription;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnPrivate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnBuildIn;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTreeList2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWykonaj;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWykonajAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUsun;
        private DevExpress.XtraBars.DefaultBarAndDockingController defaultBarAndDockingController1;
        private DevExpress.XtraBars.Bar bar2;
        /// <summary>
        /// Returned by the HelpProvider property.
        /// </summary>
        private System.Windows.Forms.HelpProvider lzgHelpProvider;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;

        /// <summary>
        /// Lays out the control: bar2 holds the five toolbar commands, treeList1 and treeList2 sit
        /// in the two panels of splitContainerControl1, and treeList2 binds the lista member of
        /// listaBindingSource. Every event handler of the control is wired here, including Load, so
        /// renaming a handler means updating this method too.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartsListControl));
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barButtonItemWykonajWykres = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemWykonajWszystkieWykresy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemUsun = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemZapisz = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAnauluj = new DevExpress.XtraBars.BarButtonItem();
            this.listaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dataSet1 = new eldelorDataSet();
            this.treeList2 = new DevExpress.XtraTreeList.TreeList();
            this.colid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colname_group = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colname = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEditName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colactive = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.coltypZG = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colFiltr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.coluser_id = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnReadOnly = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnGroupId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnOwnerUser = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnGuid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnPrivate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnBuildIn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.contextMenuStripTreeList2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemWykonaj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWykonajAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUsun = new System.Windows.Forms.ToolStripMenuItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.defaultBarAndDockingController1 = new DevExpress.XtraBars.DefaultBarAndDockingController(this.components);
            this.lzgHelpProvider = new System.Windows.Forms.HelpProvider();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.listaBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.contextMenuStripTreeList2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.HideWhenMerging = DevExpress.Utils.DefaultBoolean.True;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemWykonajWykres),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemWykonajWszystkieWykresy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemUsun),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemZapisz),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAnauluj)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barButtonItemWykonajWykres
            // 
            this.barButtonItemWykonajWykres.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemWykonajWykres.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.barButtonItemWykonajWykres.Caption = "Wykonaj dla wybranych";
            this.barButtonItemWykonajWykres.CategoryGuid = new System.Guid("b017e8dc-6cd2-422e-b687-86bc27c9bcfc");
            this.barButtonItemWykonajWykres.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.wykonaj_dla_zaznaczonych;
            this.barButtonItemWykonajWykres.Id = 2;
            this.barButtonItemWykonajWykres.Name = "barButtonItemWykonajWykres";
            this.barButtonItemWykonajWykres.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem1.Text = "Wykonaj wykres dla wybranych elementów kartoteki";
            superToolTip1.Items.Add(toolTipItem1);
            this.barButtonItemWykonajWykres.SuperTip = superToolTip1;
            this.barButtonItemWykonajWykres.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemWykonajWykres_ItemClick);
            // 
            // barButtonItemWykonajWszystkieWykresy
            // 
            this.barButtonItemWykonajWszystkieWykresy.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemWykonajWszystkieWykresy.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.barButtonItemWykonajWszystkieWykresy.Caption = "Wykonaj";
            this.barButtonItemWykonajWszystkieWykresy.CategoryGuid = new System.Guid("b017e8dc-6cd2-422e-b687-86bc27c9bcfc");
            this.barButtonItemWykonajWszystkieWykresy.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.show_chart_16x16;
            this.barButtonItemWykonajWszystkieWykresy.Id = 3;
            this.barButtonItemWykonajWszystkieWykresy.Name = "barButtonItemWykonajWszystkieWykresy";
            this.barButtonItemWykonajWszystkieWykresy.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem2.Text = "Wykonaj wykres dla wszystkich elementów kartoteki";
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonItemWykonajWszystkieWykresy.SuperTip = superToolTip2;
            this.barButtonItemWykonajWszystkieWykresy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemWykonajWszystkieWykresy_ItemClick);
            // 
            // barButtonItemUsun
            // 
            this.barButtonItemUsun.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemUsun.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.barButtonItemUsun.Caption = "Usuń";
            this.barButtonItemUsun.CategoryGuid = new System.Guid("b017e8dc-6cd2-422e-b687-86bc27c9bcfc");
            this.barButtonItemUsun.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.del_16x16;
            this.barButtonItemUsun.Id = 4;
            this.barButtonItemUsun.Name = "barButtonItemUsun";
            this.barButtonItemUsun.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem3.Text = "Usuwanie wybranego wykresu";
            superToolTip3.Items.Add(toolTipItem3);
            this.barButtonItemUsun.SuperTip = superToolTip3;
            this.barButtonItemUsun.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItemUsun.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUsun_ItemClick);
            // 
            // barButtonItemZapisz
            // 
            this.barButtonItemZapisz.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemZapisz.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.barButtonItemZapisz.Caption = "Zapisz";
            this.barButtonItemZapisz.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.OK_16;
            this.barButtonItemZapisz.Id = 12;
            this.barButtonItemZapisz.Name = "barButtonItemZapisz";
            this.barButtonItemZapisz.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem4.Text = "Zapisywanie zmian definicji wykresu";
            superToolTip4.Items.Add(toolTipItem4);
            this.barButtonItemZapisz.SuperTip = superToolTip4;
            this.barButtonItemZapisz.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItemZapisz.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemZapisz_ItemClick);
            // 
            // barButtonItemAnauluj
            // 
            this.barButtonItemAnauluj.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemAnauluj.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.barButtonItemAnauluj.Caption = "Anuluj";
            this.barButtonItemAnauluj.Glyph = global::PrilaDex.Charts.UI.Properties.Resources.cancl_16;
            this.barButtonItemAnauluj.Id = 13;
            this.barButtonItemAnauluj.Name = "barButtonItemAnauluj";
            this.barButtonItemAnauluj.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem1.Text = "Rezygnacja ze zmian wprowadzonych w definicji wykresu";
            superToolTip5.Items.Add(toolTipTitleItem1);
            this.barButtonItemAnauluj.SuperTip = superToolTip5;
            this.barButtonItemAnauluj.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.barButtonItemAnauluj.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAnauluj_ItemClick);
            // 
            // listaBindingSource
            // 
            this.listaBindingSource.AllowNew = false;
            this.listaBindingSource.DataMember = "lista";
            this.listaBindingSource.DataSource = this.dataSet1;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "DataSet1";
            this.dataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // treeList2
            // 
            this.treeList2.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(226, 234, 247);
            this.treeList2.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.FromArgb(226, 234, 247);
            this.treeList2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeList2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.treeList2.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colid,
            this.colname_group,
            this.colname,
            this.colactive,
            this.coltypZG,
            this.colFiltr,
            this.coluser_id,
            this.treeListColumnReadOnly,
            this.treeListColumnGroupId,
            this.treeListColumnOwnerUser,
            this.treeListColumnGuid,
            this.treeListColumnDescription,
            this.treeListColumnPrivate,
            this.treeListColumnBuildIn});
            this.treeList2.ContextMenuStrip = this.contextMenuStripTreeList2;
            this.treeList2.CustomizationFormBounds = new System.Drawing.Rectangle(1158, 419, 216, 178);
            this.treeList2.DataSource = this.listaBindingSource;
            this.treeList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList2.DragNodesMode = DevExpress.XtraTreeList.TreeListDragNodesMode.Advanced;
            this.treeList2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.treeList2.Location = new System.Drawing.Point(0, 0);
            this.treeList2.Margin = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this.treeList2.Name = "treeList2";
            this.treeList2.OptionsBehavior.AutoChangeParent = false;
            this.treeList2.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeList2.OptionsBehavior.PopulateServiceColumns = true;
            this.treeList2.OptionsBehavior.ShowEditorOnMouseUp = true;
            this.treeList2.OptionsLayout.AddNewColumns = false;
            this.treeList2.OptionsMenu.EnableColumnMenu = false;
            this.treeList2.OptionsMenu.EnableFooterMenu = false;
            this.treeList2.OptionsMenu.ShowAutoFilterRowItem = false;
            this.treeList2.OptionsView.ShowButtons = false;
            this.treeList2.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.treeList2.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList2.OptionsView.ShowIndicator = false;
            this.treeList2.OptionsView.ShowRoot = false;
            this.treeList2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditName,
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2});
            this.treeList2.SelectImageList = this.imageCollection1;
            this.treeList2.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            this.treeList2.Size = new System.Drawing.Size(295, 98);
            this.treeList2.TabIndex = 4;
            this.treeList2.ToolTipController = this.toolTipController1;
            this.treeList2.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.treeList2.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.treeList2_GetSelectImage);
            this.treeList2.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeList2_BeforeFocusNode);
            this.treeList2.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList2_FocusedNodeChanged);
            this.treeList2.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList2_CellValueChanging);
            this.treeList2.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeList2_CellValueChanged);
            this.treeList2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeList2_MouseDown);
            // 
            // colid
            // 
            this.colid.FieldName = "Id";
            this.colid.Name = "colid";
            this.colid.OptionsFilter.AllowAutoFilter = false;
            this.colid.OptionsFilter.AllowFilter = false;
            this.colid.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // colname_group
            // 
            this.colname_group.AllowIncrementalSearch = false;
            this.colname_group.FieldName = "GroupName";
            this.colname_group.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colname_group.Name = "colname_group";
            this.colname_group.OptionsColumn.AllowEdit = false;
            this.colname_group.OptionsColumn.AllowFocus = false;
            this.colname_group.OptionsColumn.AllowMove = false;
            this.colname_group.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colname_group.OptionsColumn.AllowSize = false;
            this.colname_group.OptionsColumn.AllowSort = false;
            this.colname_group.OptionsColumn.ShowInCustomizationForm = false;
            this.colname_group.OptionsFilter.AllowAutoFilter = false;
            this.colname_group.OptionsFilter.AllowFilter = false;
            this.colname_group.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedCell;
            this.colname_group.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            // 
            // colname
            // 
            this.colname.Caption = "Nazwa";
            this.colname.ColumnEdit = this.repositoryItemTextEditName;
            this.colname.FieldName = "Name";
            this.colname.ImageAlignment = System.Drawing.StringAlignment.Center;
            this.colname.MinWidth = 100;
            this.colname.Name = "colname";
            this.colname.OptionsFilter.AllowAutoFilter = false;
            this.colname.OptionsFilter.AllowFilter = false;
            this.colname.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colname.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.colname.ToolTip = "Nazwa wykresu";
            this.colname.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colname.Visible = true;
            this.colname.VisibleIndex = 0;
            this.colname.Width = 200;
            // 
            // repositoryItemTextEditName
            // 
            this.repositoryItemTextEditName.AutoHeight = false;
            this.repositoryItemTextEditName.HideSelection = false;
            this.repositoryItemTextEditName.MaxLength = 100;
            this.repositoryItemTextEditName.Name = "repositoryItemTextEditName";
            this.repositoryItemTextEditName.UseParentBackground = true;
            // 
            // colactive
            // 
            this.colactive.Caption = "Aktywny";
            this.colactive.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colactive.FieldName = "Active";
            this.colactive.MinWidth = 50;
            this.colactive.Name = "colactive";
            this.colactive.OptionsColumn.AllowMove = false;
            this.colactive.OptionsColumn.AllowSize = false;
            this.colactive.OptionsColumn.AllowSort = false;
            this.colactive.OptionsColumn.FixedWidth = true;
            this.colactive.OptionsFilter.AllowAutoFilter = false;
            this.colactive.OptionsFilter.AllowFilter = false;
            this.colactive.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colactive.ToolTip = "Wskazuje czy wykres jest dostępny na liście szybkiego wyboru";
            this.colactive.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colactive.Visible = true;
            this.colactive.VisibleIndex = 2;
            this.colactive.Width = 50;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // coltypZG
            // 
            this.coltypZG.AllNodesSummary = true;
            this.coltypZG.FieldName = "Type";
            this.coltypZG.Name = "coltypZG";
            this.coltypZG.RowFooterSummary = DevExpress.XtraTreeList.SummaryItemType.None;
            this.coltypZG.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Integer;
            // 
            // colFiltr
            // 
            this.colFiltr.Caption = "Opcje";
            this.colFiltr.ColumnEdit = this.repositoryItemCheckEdit2;
            this.colFiltr.FieldName = "ShowFilter";
            this.colFiltr.MinWidth = 35;
            this.colFiltr.Name = "colFiltr";
            this.colFiltr.OptionsColumn.AllowMove = false;
            this.colFiltr.OptionsColumn.AllowSize = false;
            this.colFiltr.OptionsColumn.AllowSort = false;
            this.colFiltr.OptionsColumn.FixedWidth = true;
            this.colFiltr.OptionsFilter.AllowAutoFilter = false;
            this.colFiltr.OptionsFilter.AllowFilter = false;
            this.colFiltr.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.colFiltr.ToolTip = "Wskazuje czy filtr zawężający dane dla wykresu, ma być wyświetlony podczas wykonania wykresu";
            this.colFiltr.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colFiltr.Visible = true;
            this.colFiltr.VisibleIndex = 1;
            this.colFiltr.Width = 35;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // coluser_id
            // 
            this.coluser_id.FieldName = "OwnerId";
            this.coluser_id.Name = "coluser_id";
            // 
            // treeListColumnReadOnly
            // 
            this.treeListColumnReadOnly.Caption = "ReadOnly";
            this.treeListColumnReadOnly.FieldName = "ReadOnly";
            this.treeListColumnReadOnly.Name = "treeListColumnReadOnly";
            // 
            // treeListColumnGroupId
            // 
            this.treeListColumnGroupId.Caption = "GroupId";
            this.treeListColumnGroupId.FieldName = "GroupId";
            this.treeListColumnGroupId.Name = "treeListColumnGroupId";
            this.treeListColumnGroupId.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListColumnGroupId.Width = 65;
            // 
            // treeListColumnOwnerUser
            // 
            this.treeListColumnOwnerUser.Caption = "OwnerUser";
            this.treeListColumnOwnerUser.FieldName = "OwnerUser";
            this.treeListColumnOwnerUser.Name = "treeListColumnOwnerUser";
            // 
            // treeListColumnGuid
            // 
            this.treeListColumnGuid.Caption = "Guid";
            this.treeListColumnGuid.FieldName = "Guid";
            this.treeListColumnGuid.Name = "treeListColumnGuid";
            // 
            // treeListColumnDescription
            // 
            this.treeListColumnDescription.Caption = "treeListColumnDescription";
            this.treeListColumnDescription.FieldName = "Description";
            this.treeListColumnDescription.Name = "treeListColumnDescription";
            // 
            // treeListColumnPrivate
            // 
            this.treeListColumnPrivate.Caption = "treeListColumnPrivate";
            this.treeListColumnPrivate.FieldName = "Private";
            this.treeListColumnPrivate.Name = "treeListColumnPrivate";
            // 
            // treeListColumnBuildIn
            // 
            this.treeListColumnBuildIn.AppearanceCell.Options.UseImage = true;
            this.treeListColumnBuildIn.Caption = "treeListColumnBuildIn";
            this.treeListColumnBuildIn.FieldName = "BuildIn";
            this.treeListColumnBuildIn.Name = "treeListColumnBuildIn";
            // 
            // contextMenuStripTreeList2
            // 
            this.contextMenuStripTreeList2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemWykonaj,
            this.toolStripMenuItemWykonajAll,
            this.toolStripMenuItemUsun});
            this.contextMenuStripTreeList2.Name = "contextMenuStripTreeList2";
            this.contextMenuStripTreeList2.Size = new System.Drawing.Size(201, 70);
            // 
            // toolStripMenuItemWykonaj
            // 
            this.toolStripMenuItemWykonaj.CheckOnClick = true;
            this.toolStripMenuItemWykonaj.Image = global::PrilaDex.Charts.UI.Properties.Resources.wykonaj_dla_zaznaczonych;
            this.toolStripMenuItemWykonaj.Name = "toolStripMenuItemWykonaj";
            this.toolStripMenuItemWykonaj.Size = new System.Drawing.Size(200, 22);
            this.toolStripMenuItemWykonaj.Text = "Wykonaj dla wybranych";
            this.toolStripMenuItemWykonaj.ToolTipText = "Wykonaj wykres dla wybranych elementów kartoteki";
            this.toolStripMenuItemWykonaj.Click += new System.EventHandler(this.toolStripMenuItemWykonaj_Click);
            // 
            // toolStripMenuItemWykonajAll
            // 
            this.toolStripMenuItemWykonajAll.CheckOnClick = true;
            this.toolStripMenuItemWykonajAll.Image = global::PrilaDex.Charts.UI.Properties.Resources.show_chart_16x16;
            this.toolStripMenuItemWykonajAll.Name = "toolStripMenuItemWykonajAll";
            this.toolStripMenuItemWykonajAll.Size = new System.Drawing.Size(200, 22);
            this.toolStripMenuItemWykonajAll.Text = "Wykonaj";
            this.toolStripMenuItemWykonajAll.ToolTipText = "Wykonaj wykres dla wszystkich elementów kartoteki";
            this.toolStripMenuItemWykonajAll.Click += new System.EventHandler(this.toolStripMenuItemWykonajAll_Click);
            // 
            // toolStripMenuItemUsun
            // 
            this.toolStripMenuItemUsun.Image = global::PrilaDex.Charts.UI.Properties.Resources.del_16x16;
            this.toolStripMenuItemUsun.Name = "toolStripMenuItemUsun";
            this.toolStripMenuItemUsun.Size = new System.Drawing.Size(200, 22);
            this.toolStripMenuItemUsun.Text = "Usuń";
            this.toolStripMenuItemUsun.ToolTipText = "Usuń wykres";
            this.toolStripMenuItemUsun.Click += new System.EventHandler(this.toolStripMenuItemUsun_Click);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "predefined_chart_16x16.png");
            this.imageCollection1.Images.SetKeyName(1, "web_16x16.png");
            this.imageCollection1.Images.SetKeyName(2, "user_16.png");
            // 
            // treeList1
            // 
            this.treeList1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Margin = new System.Windows.Forms.Padding(1, 1, 0, 1);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AutoChangeParent = false;
            this.treeList1.OptionsBehavior.AutoNodeHeight = false;
            this.treeList1.OptionsBehavior.AutoSelectAllInEditor = false;
            this.treeList1.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeList1.OptionsBehavior.SmartMouseHover = false;
            this.treeList1.OptionsLayout.AddNewColumns = false;
            this.treeList1.OptionsLayout.LayoutVersion = "1.0";
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsMenu.ShowAutoFilterRowItem = false;
            this.treeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList1.OptionsView.ShowButtons = false;
            this.treeList1.OptionsView.ShowFocusedFrame = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowRoot = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.Size = new System.Drawing.Size(100, 98);
            this.treeList1.TabIndex = 3;
            this.treeList1.ToolTipController = this.toolTipController1;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.treeListColumn1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.treeListColumn1.Caption = "Katalog";
            this.treeListColumn1.FieldName = "Katalog";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsFilter.AllowAutoFilter = false;
            this.treeListColumn1.OptionsFilter.AllowFilter = false;
            this.treeListColumn1.ToolTip = "Nazwa kartoteki";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 10;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            new DevExpress.XtraBars.BarManagerCategory("bar", new System.Guid("bc0deecc-1d0d-41bc-ac2f-fd800260a2cc")),
            new DevExpress.XtraBars.BarManagerCategory("Ba1", new System.Guid("b017e8dc-6cd2-422e-b687-86bc27c9bcfc"))});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemWykonajWykres,
            this.barButtonItemWykonajWszystkieWykresy,
            this.barButtonItemUsun,
            this.barButtonItemZapisz,
            this.barButtonItemAnauluj});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 14;
            this.barManager1.ToolTipController = this.toolTipController1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(400, 52);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 150);
            this.barDockControlBottom.Size = new System.Drawing.Size(400, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 52);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 98);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(400, 52);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 98);
            // 
            // defaultBarAndDockingController1
            // 
            this.defaultBarAndDockingController1.Controller.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 52);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.treeList1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.treeList2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(400, 98);
            this.splitContainerControl1.TabIndex = 5;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ChartsListControl
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(100, 100);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ChartsListControl";
            this.Size = new System.Drawing.Size(400, 150);
            this.Load += new System.EventHandler(this.ChartsListControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.listaBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.contextMenuStripTreeList2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
