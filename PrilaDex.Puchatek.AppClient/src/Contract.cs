using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class Contract
    {
        public DateTime ValidFrom { get; set; }

        public DateTime? ValidTo { get; set; }


        /// <summary>
        /// Adres e-mail, na który wysyłał wiadomości odbiorca w trakcie trwania umowy
        /// </summary>
        public string Email { get; set; }
    }
}
