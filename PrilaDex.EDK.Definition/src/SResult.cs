/*
 * Extends Result with an integer marking the last step run in a sequence and a payload object
 * holding what that step produced.
 */
using System;

namespace PrilaDex.EDK.Definition
{
    /// <summary>
    /// Wynik operacji akcji eDeklaracji
    /// </summary>
    public class SResult : Result
    {
        //oznaczenie ostatnio wykonanego kroku sekwencji
        private int m_OperationsState;

        //oznaczenie wyniku akcji
        private object m_oResultat = null;

        // default constructor
        public SResult()
            : base()
        {
        }

        // name-parameterized constructor
        public SResult(string strOperation)
            : base(strOperation)
        { }

        /// <summary>
        /// Chains to the default constructor, then overwrites its success type and message with the
        /// given values; a null Message replaces the default text.
        /// </summary>
        public SResult(ResultType Type, int OperationsState, String Message, object Resultat)
            : this()
        {
            this.type = Type;
            this.m_OperationsState = OperationsState;
            this.message = Message;
            this.m_oResultat = Resultat;
        }

        #region accessors
        /// <summary>
        /// Zero unless set.
        /// </summary>
        public int OperationsState
        {
            set
            {
                m_OperationsState = value;
            }
            get
            {
                return m_OperationsState;
            }
        }

        public object Resultat
        {
            set
            {
                m_oResultat = value;
            }
            get
            {
                return m_oResultat;
            }
        }
        #endregion
    }
}
