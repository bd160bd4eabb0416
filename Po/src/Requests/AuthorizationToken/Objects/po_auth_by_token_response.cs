using System;
using System.ComponentModel.DataAnnotations;
using Po.Requests.Abstract;

namespace Po.Requests.AuthorizationToken.Objects
{
    /// <summary>
    /// Răspunsul tranzacției (se primeste în urma relayului)
    /// </summary>
    public class po_auth_by_token_response : XmlNodeBase
    {
        /// <summary>
        /// login account
        /// </summary>
        [Required]
        public string f_login { get; set; }

        /// <summary>
        /// website
        /// </summary>
        [Required]
        public string f_website { get; set; }

        /// <summary>
        /// Daca se face testul platilor sau daca e tranzactie reala
        /// 1 - TEST
        /// 0 - LIVE
        /// </summary>
        [Required]
        [Range(0,1)]
        public string f_test_request { get; set; }

        /// <summary>
        /// Timestamp
        /// </summary>
        [Required]
        public string f_timestamp { get; set; }

        /// <summary>
        /// Order number
        /// </summary>
        [Required]
        public string f_order_number { get; set; }

        /// <summary>
        /// Action code
        /// - Tipul de tranzactie: 25 - plata pe baza de token
        /// </summary>
        [Required]
        [Range(25, 25)]
        public string f_action { get; set; }

        /// <summary>
        /// Amount - Valoarea tranzactiei
        /// </summary>
        [Required]
        [RegularExpression(@"\d+(\.\d{1,2})?")]
        public string f_amount { get; set; }

        /// <summary>
        /// - Moneda: RON - moneda nationala, EUR, USD
        /// </summary>
        [Required]
        [RegularExpression(@"((R|r)(O|o)(N|n))|((U|u)(S|s)(D|d))|((E|e)(U|u)(R|r))")]
        public string f_currency { get; set; }

        /// <summary>
        /// response_code
        /// - Coduri raspuns:
        /// Completed / Completata cu succes 2
        /// Failed / Platita esuata 6
        /// Blocked / Blocata 8
        /// Declined / Refuzata 10
        /// Pending capture / - 13
        /// </summary>
        [Required]
        [RegularExpression(@"2|6|8|10|13")]
        public string x_response_code { get; set; }

        /// <summary>
        /// Numărul codului răspuns (pentru afișare)
        /// </summary>
        [Required]
        public string x_response_reason_code { get; set; }

        /// <summary>
        /// Răspunsul tranzacției (pentru afișare)
        /// </summary>
        [Required]
        public string x_response_reason_text { get; set; }

        /// <summary>
        /// Mesajul băncii referitoare la tranzacția respectivă (ISO Code)
        /// </summary>
        public string x_auth_code { get; set; }

        /// <summary>
        /// new v8
        /// ID-ul tranzacției de la bancă 
        /// </summary>
        public string x_trans_id { get; set; }
    }
}
