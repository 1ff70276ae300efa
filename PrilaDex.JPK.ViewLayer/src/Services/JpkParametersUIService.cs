/*
 * Opens the JPK parameters view and, when the user closes it with valid input, turns the chosen
 * parameters into export parameter sets for ExportJpkToXmlService. ShowParamsWindow creates the
 * view model and control inside a supplier passed to ShellNavigatorProxy. The proxy either hands
 * the supplier to the shell navigator or opens its own window. The control's Closed event drives
 * the export and then clears the control field, which is the only state that says whether the view
 * is open. viewArgs and model are kept from opening to closing because the export step reads both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PrilaDex.App.Interfaces;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.JPK.ApplicationLayer.Domain;
using PrilaDex.JPK.ApplicationLayer.Extensions;
using PrilaDex.JPK.ApplicationLayer.Interface;
using PrilaDex.JPK.ApplicationLayer.Services;
using PrilaDex.JPK.ViewLayer.Controls;
using PrilaDex.JPK.ViewLayer.ViewModels;
using PrilaDex.JPK.ViewLayer.Windows;
using PrilaDex.Navigation.Interfaces;

namespace PrilaDex.JPK.ViewLayer.Services
{
    public class JpkParametersUIService : IJpkParametersUIService
    {
        #region Fields
        private readonly ExportJpkToXmlService exportService;
        private IJpkParametersAttendant attendant;
        private IJpkSubjectRepository jpkSubjectRepository;
        private IDeclarationRepository declarationRepository;
        private ShellNavigatorProxy shellNavigator;
        private JpkParamsViewArgs viewArgs;
        private JpkParamsViewModel model;
        /// <summary>
        /// Non-null from the moment the view supplier runs until ParamsWindow_Closed finishes.
        /// IsParamsWindowVisible and ActivateParamsWindow rely on it.
        /// </summary>
        private Controls.JpkParamsControl control;
        #endregion

        #region Properties
        public bool IsParamsWindowVisible => control != null;
        #endregion

        /// <summary>
        /// Leaves declarationRepository null, so the view model receives null for it. The null
        /// navigator makes the proxy open a standalone window.
        /// </summary>
        public JpkParametersUIService(ExportJpkToXmlService exportService, IJpkParametersAttendant attendant, IJpkSubjectRepository jpkSubjectRepository)
        {
            this.exportService = exportService;
            this.attendant = attendant;
            this.jpkSubjectRepository = jpkSubjectRepository;
            shellNavigator = new ShellNavigatorProxy(null);
        }

        /// <summary>
        /// Also passes null to the proxy, so the view opens in a standalone window.
        /// </summary>
        public JpkParametersUIService(ExportJpkToXmlService exportService, IJpkParametersAttendant attendant, IJpkSubjectRepository jpkSubjectRepository, IDeclarationRepository declarationRepository)
        {
            this.exportService = exportService;
            this.attendant = attendant;
            this.jpkSubjectRepository = jpkSubjectRepository;
            this.declarationRepository = declarationRepository;
            shellNavigator = new ShellNavigatorProxy(null);
        }

        public JpkParametersUIService(ExportJpkToXmlService exportService,
                                      IJpkParametersAttendant attendant,
                                      IJpkSubjectRepository jpkSubjectRepository,
                                      IShellNavigator shellNavigator,
                                      IDeclarationRepository declarationRepository)
        {
            this.exportService = exportService;
            this.attendant = attendant;
            this.jpkSubjectRepository = jpkSubjectRepository;
            this.declarationRepository = declarationRepository;
            // Only this constructor lets a shell navigator host the view.
            this.shellNavigator = new ShellNavigatorProxy(shellNavigator);
        }

        public void ShowParamsWindow(JpkParamsViewArgs args)
        {
            // A second call while the view is open is ignored, along with its args.
            if (IsParamsWindowVisible)
                return;

            // Kept in a field because GetExportParamsList reads systemName from it after the view
            // closes.
            viewArgs = args;

            shellNavigator.ShowView(() =>
            {
                // The model and control are built inside the supplier, so the navigator decides
                // when they are created. In standalone mode that happens at once.
                model = new JpkParamsViewModel(viewArgs, attendant, jpkSubjectRepository, declarationRepository);
                control = new Controls.JpkParamsControl(model);
                // The export starts from this handler, so any way of closing the view with a valid
                // model leads to an export.
                control.Closed += ParamsWindow_Closed;
                // The proxy reads these parameters. In standalone mode the size also becomes the
                // window's minimum size.
                ViewHelper.SetOpenViewParameters(control, new OpenViewParams
                {
                    Size = new Size(480, 680),
                    Title = "Jednolity Plik Kontrolny"
                });
                return control;
            });
        }

        public void HideParamsWindow()
        {
            // Does nothing when no view is open. Otherwise closing raises Closed, which may start
            // the export.
            control?.Close();
        }

        /// <summary>
        /// Exports before unsubscribing and clearing control, so IsParamsWindowVisible stays true
        /// during the export and ShowParamsWindow calls are ignored until it ends.
        /// </summary>
        private void ParamsWindow_Closed(object sender, EventArgs e)
        {
            //jezeli wszystkie dane sa wstawione to wywolaj raport
            if (model.IsValid)
            {
                ExportJpkReportToXml();
            }

            control.Closed -= ParamsWindow_Closed;
            control = null;
        }

        public bool ActivateParamsWindow()
        {
            if (control == null)
                return false;
            // Returns false when nothing is open; otherwise it returns the result of
            // ViewHelper.ActivateView.
            return ViewHelper.ActivateView(control);
        }

        private void ExportJpkReportToXml()
        {
            if (model.IsValid)
            {
                var exportParamsList = GetExportParamsList();
                exportParamsList.ForEach(p => p.ShowGUI = true);
                exportService.ExportJpkReportsToXml(exportParamsList, out bool decisionType);
            }
        }

        /// <summary>
        /// Builds one set per selected inventory (JPK_MAG) or per currency (JPK_KR_PD), otherwise a single
        /// set. Report types not listed produce an empty list.
        /// </summary>
        private List<JpkExportParams> GetExportParamsList()
        {
            List<JpkExportParams> exportParamsList = new List<JpkExportParams>();
            // Base set shared by all report types. A missing sequence becomes 0, and a missing tax
            // office leaves KodUrzedu null.
            var baseExportParams = new JpkExportParams
            {
                Type = model.SelectedReportType.Key,
                Bufor = model.IncludeBufferData,
                DataOd = model.StartDate,
                DataDo = model.EndDate,
                KodUrzedu = model.SelectedTaxOffice?.Item1,
                Folder = model.DirectoryPath,
                ControlType = model.SelectedControlType.Key,
                Korekta = model.Correction,
                NumerKolejny = model.Sequence ?? 0,
                NazwaSystemu = viewArgs.systemName
            };

            switch (baseExportParams.Type)
            {
                case ReportType.JPK_MAG:
                    // Adds one set per selected inventory, each with the base type, period, office
                    // code, folder and control type plus that inventory's id and name. No selected
                    // inventories gives an empty list.
                    foreach (Tuple<int, string> i in model.SelectedInventories)
                    {
                        exportParamsList.Add(new JpkExportParams
                        {
                            Type = baseExportParams.Type,
                            DataOd = baseExportParams.DataOd,
                            DataDo = baseExportParams.DataDo,
                            KodUrzedu = baseExportParams.KodUrzedu,
                            Folder = baseExportParams.Folder,
                            ControlType = baseExportParams.ControlType,
                            MagazynId = i.Item1,
                            Magazyn = i.Item2
                        });
                    }
                    break;
                case ReportType.JPK_KR_PD:
                    // Account and bank number go into the base set before GetCurrencies, so that
                    // call receives them.
                    baseExportParams.KontoRachunku = model.SelectedAccountancyAccount;
                    baseExportParams.NumerRachunku = model.SelectedBankAccountNumber;
                    // One set per returned currency. If the attendant returns none, no set is
                    // added.
                    var currencies = attendant.GetCurrencies(baseExportParams);
                    foreach (var i in currencies)
                    {
                        exportParamsList.Add(new JpkExportParams
                        {
                            Type = baseExportParams.Type,
                            DataOd = baseExportParams.DataOd,
                            DataDo = baseExportParams.DataDo,
                            KodUrzedu = baseExportParams.KodUrzedu,
                            Folder = baseExportParams.Folder,
                            Bufor = baseExportParams.Bufor,
                            KontoRachunku = baseExportParams.KontoRachunku,
                            NumerRachunku = baseExportParams.NumerRachunku,
                            ControlType = baseExportParams.ControlType,
                            Waluta = i
                        });
                    }
                    break;
                case ReportType.FAS:
                case ReportType.FAZ:
                    // DateType is set before GetCurrencies, so that call receives it.
                    baseExportParams.DateType = model.SelectedDateType.Key;
                    var currenciesFromEwP = attendant.GetCurrencies(baseExportParams);
                    bool cond = baseExportParams.Type == ReportType.FAS || baseExportParams.Type == ReportType.FAZ;
                    // With no currencies, noData keeps the loop condition true at i = 0, so the
                    // body still runs once.
                    bool noData = currenciesFromEwP.Count() == 0;
                    MessageBoxResult decisionEWP = MessageBoxResult.No;
                    // Because cond holds for both types in this case, exactly one set is added,
                    // always with an empty currency.
                    for (int i = 0; i < currenciesFromEwP.Count() || noData; i++)
                    {
                        //Mozliwy brak danych wiec jest pytanie 
                        if (noData)
                        {
                            // Trace with no data: the question is asked, Yes gives Magazyn
                            // "NoDataYES" and No gives "NoDataNO". When currencies are found, no
                            // question is asked and Magazyn stays empty. The answer reaches the
                            // export service only through Magazyn.
                            decisionEWP = MessageBox.Show("W wybranym okresie nie zarejestrowano danych.\nCzy utworzyć raport JPK bez danych ?", "Sage Lorvomex Handel", MessageBoxButton.YesNo);
                        }
                        string currency = noData ? string.Empty : currenciesFromEwP.ElementAt(i);
                        exportParamsList.Add(new JpkExportParams
                        {
                            Type = baseExportParams.Type,
                            DataOd = baseExportParams.DataOd,
                            DataDo = baseExportParams.DataDo,
                            KodUrzedu = baseExportParams.KodUrzedu,
                            Folder = baseExportParams.Folder,
                            Bufor = baseExportParams.Bufor,
                            ControlType = baseExportParams.ControlType,
                            Waluta = cond == true ? "" : currency,
                            DateType = baseExportParams.DateType,
                            Magazyn = noData == true ? (decisionEWP == MessageBoxResult.Yes ? "NoDataYES" : "NoDataNO" ) : string.Empty
                        });
                        //Konczymy petle na warunek cond
                        if (cond == true) break;
                    }
                    break;
                case ReportType.JPK_VAT:
                case ReportType.JPK_ST:
                case ReportType.JPK_NST:
                case ReportType.FASRA:
                    // The base set is passed as it is, so these types also carry Korekta,
                    // NumerKolejny and NazwaSystemu.
                    exportParamsList.Add(baseExportParams);
                    break;
                case ReportType.JPK_V7M:
                case ReportType.JPK_V7D:
                    // DataDo is computed from DataOd with GetLastDayOfMonth, so model.EndDate is
                    // not used here. Declaration, evidence, contact and natural-person fields come
                    // straight from the view model.
                    exportParamsList.Add(new JpkV7ExportParams
                    {
                        Type = baseExportParams.Type,
                        DataOd = baseExportParams.DataOd,
                        DataDo = baseExportParams.DataOd.GetLastDayOfMonth(),
                        KodUrzedu = baseExportParams.KodUrzedu,
                        Bufor = baseExportParams.Bufor,
                        Folder = baseExportParams.Folder,
                        ControlType = baseExportParams.ControlType,
                        Korekta = baseExportParams.Korekta,
                        NumerKolejny = baseExportParams.NumerKolejny,
                        NazwaSystemu = baseExportParams.NazwaSystemu,
                        IncludeDeclarationData = model.IncludeDeclarationData,
                        DeclarationId = model.DeclarationId,
                        DeclarationName = model.DeclarationName,
                        IncludeEvidenceData = model.IncludeEvidenceData,
                        Telephone = model.Telephone,
                        Email = model.Email,
                        IsNaturalPerson = model.IsNaturalPerson,
                        NaturalPersonFirstName = model.NaturalPersonFirstName,
                        NaturalPersonSurname = model.NaturalPersonSurname,
                        NaturalPersonBirthDate = model.NaturalPersonBirthDate,
                        CutMPPAttribute = model.OmitMPP
                    });
                    break;
            }

            return exportParamsList;
        }
    }
}
