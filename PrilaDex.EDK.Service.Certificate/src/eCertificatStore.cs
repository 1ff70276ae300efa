/*
 * Obtains an X509 certificate either from a subscriber of EventGetExtendedCertyfcate or, when
 * nobody subscribes, from a modal certificate-selection form created once in the constructor.
 * GetCert clears the previously chosen certificate, fills m_cert from one of the two sources and
 * hands it back wrapped in a new SCert. Errors are not thrown to the caller: they become an error
 * SResult that is returned and kept in Status, with resCert set to null.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PrilaDex.EDK.Definition;

namespace PrilaDex.EDK.Service.Certificate
{
    /// <summary>
    /// Klasa zawiera metody występujące we wszystkich usługach dotyczących magazu certyfikatu
    /// </summary>
    public class eCertificatStore
    {
        #region Delegate

        /// <summary>
        /// Signature used by EventGetExtendedCertyfcate: the handler returns the certificate
        /// through arg.
        /// </summary>
        public delegate void GetExtendedCertyfcate(object sender, out ICert arg);
        public delegate void OnHelpEvent(object sender, int idItem);

        #endregion

        #region Zmienne lokalne klasy

        /// <summary>
        /// Status operacji na metodach dostepnych z poziomu obiektu
        /// </summary>
        SResult m_Status = null;

        #endregion

        #region Zmienne prywatne klasy

        /// <summary>
        /// Obiekt przechowujący wybrany certyfikat
        /// </summary>
        private X509Certificate2 m_cert = null;

        // Obiekt formy wybierającej certyfikat
        private CertificateForm m_certifikateForm = null;

        #endregion

        #region Methods

        /// <summary>
        /// The form is built here once and reused by every GetCert call that has no event
        /// subscriber.
        /// </summary>
        public eCertificatStore()
        {
            // Inicjalizacja obiektu
            m_Status = _InitCertifikateForm();
        }

        /// <summary>
        /// Any exception becomes an error result instead of propagating and leaves the form null. A
        /// later GetCert through the form path then fails inside its general catch and returns an
        /// error.
        /// </summary>
        private SResult _InitCertifikateForm()
        {
            SResult ret = null;
            try
            {
                m_certifikateForm = new CertificateForm(this);
                ret = new SResult("InitCertifikateForm");
            }
            catch (Exception ex)
            {
                return new SResult(Definition.ResultType.Error, 0, string.Format(Resource.ExceptionERROR, ex.Message, ex.Source, ex.StackTrace), null);
            }
            return ret;
        }

        private void _GetCertyfikatUI()
        {
            // On any dialog result other than OK, m_cert stays null, as GetCert cleared it.
            if (m_certifikateForm.ShowDialog() == DialogResult.OK)
            {
                m_cert = m_certifikateForm.Ceretyfikat;

                // A certificate outside its validity window is kept only if the user presses OK.
                // Button2 makes Cancel the default, so pressing Enter discards it. Expiry is
                // checked first, so the second branch runs only for a certificate that has not
                // expired.
                if (DateTime.Now > m_cert.NotAfter)
                {
                    if (MessageBox.Show(String.Format("Wybrano nieważny certyfikat.\nWażność ceryfikatu wygasła: {0}. \n\nCzy chcesz kontynuować? ", m_cert.GetExpirationDateString()), "Ostrzeżenie", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        m_cert = null;
                    }
                }
                else if (DateTime.Now < m_cert.NotBefore)
                {
                    if (MessageBox.Show(String.Format("Wybrano nieważny certyfikat.\nWybrany certyfikat będzie ważny od: {0}. \n\nCzy chcesz kontynuować? ", m_cert.GetEffectiveDateString()), "Ostrzeżenie", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        m_cert = null;
                    }
                }
            }
        }

        /// <summary>
        /// Metoda zwracająca certyfikat
        /// </summary>
        /// <param name="resCert">Zawiera wybrany certyfikat do przeprowadzenia operacji wysyłania żądania po nim</param>
        public IResult GetCert(out ICert resCert)
        {
            try
            {
                // Cleared so that a certificate from an earlier call cannot be returned when this
                // call finds none.
                m_cert = null;

                if (EventGetExtendedCertyfcate != null)
                {
                    // The subscriber supplies the certificate through the out parameter. Only its
                    // X509Certificat is kept, and resCert is later replaced by a new wrapper
                    // around it, while Status.Resultat holds the subscriber's object.
                    EventGetExtendedCertyfcate(this, out resCert);

                    // Pobranie certyfikatu
                    if (resCert != null)
                    {
                        m_cert = (resCert as ICert).X509Certificat;
                    }

                    if (m_cert == null)
                    {
                        m_Status = m_Status = new SResult(ResultType.Error, 0, "EventGetExtendedCertyfcate - brak certyfikatu", null);
                        // Caught by the first handler below, which turns it into the returned
                        // error status.
                        throw new eDeklaracjeException(m_Status, "Brak certyfikatu");
                    }

                    m_Status = new SResult("EventGetExtendedCertyfcate");
                    m_Status.Resultat = resCert;
                }
                else
                {
                    // Wyszukiwanie certyfikatu przez formę
                    _GetCertyfikatUI();
                }
            }
            catch (eDeklaracjeException exDe)
            {
                // The exception and the status it carries are both attached to the error result.
                m_Status = new SResult(Definition.ResultType.Error, 0, string.Format(Resource.ExceptionERROR, exDe.Message, exDe.Source, exDe.StackTrace), null);
                (m_Status as Result).Add(exDe);
                (m_Status as Result).Add(exDe.Resultat);
                resCert = null;
                return m_Status;
            }
            catch (Exception a_ex)
            {
                m_Status = new SResult(Definition.ResultType.Error, 0, string.Format(Resource.ExceptionERROR, a_ex.Message, a_ex.Source, a_ex.StackTrace), null);
                (m_Status as Result).Add(a_ex);
                resCert = null;
                return m_Status;
            }
            // Reached after either source. After a cancelled dialog m_cert is null, but a wrapper
            // is still created.
            resCert = Certyfikat;
            return m_Status;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Właściwość określająca status metod dostepnych z poziomu obiektu
        /// </summary>
        public IResult Status
        {
            get
            {
                return m_Status;
            }
        }

        /// <summary>
        /// Właściwość określająca certyfikat "petenta"
        /// </summary>
        public ICert Certyfikat
        {
            get
            {
                // Builds a new SCert on every read, even when m_cert is null.
                return new SCert(m_cert);
            }
        }

        #endregion

        #region Events

        public event GetExtendedCertyfcate EventGetExtendedCertyfcate;
        public event OnHelpEvent HelpEvent;
        #endregion
   }
}
