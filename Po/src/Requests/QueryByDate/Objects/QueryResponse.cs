/*
 * Maps a query-by-date response into a tree. po_query_response holds the error code and reason and
 * a payments list, and each order in that list has an order number and one tranzaction. A
 * tranzaction carries the transaction fields, five status objects and the authorization request
 * wrapped in xml_auth_request. The request part reuses Authorization object types. The order,
 * tranzaction and status classes here are separate from the same-named types in the Query
 * namespace. Every nested object and list is created with its owner, so an empty response reads as
 * an empty list rather than null.
 */
using Po.Requests.Abstract;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Po.Requests.QueryByDate.Objects
{
    //xml_auth_request
    public class xml_auth_request : XmlNodeBase
    {
        /// <summary>
        /// Created up front, so xml_auth_request.po_auth_request is never null unless a setter
        /// replaces it.
        /// </summary>
        private po_auth_request _po_auth_request = new po_auth_request();

        public po_auth_request po_auth_request
        {
            get
            {
                return _po_auth_request;
            }
            set
            {
                _po_auth_request = value;
            }
        }
    }

    //po_auth_request
    public class po_auth_request : XmlNodeBase
    {
        /// <summary>
        /// These types are written with their full Authorization namespace because this file's
        /// using list does not import it; the short names would not resolve.
        /// </summary>
        private global::Po.Requests.Authorization.Objects.customer_info _customer_info = new global::Po.Requests.Authorization.Objects.customer_info();
        private global::Po.Requests.Authorization.Objects.f_order_cart _f_order_cart = new global::Po.Requests.Authorization.Objects.f_order_cart();
        private global::Po.Requests.Authorization.Objects.merchants_fields _merchants_fields = new global::Po.Requests.Authorization.Objects.merchants_fields();
        private global::Po.Requests.Authorization.Objects.transaction_relay_response _transaction_relay_response = new global::Po.Requests.Authorization.Objects.transaction_relay_response();

        public global::Po.Requests.Authorization.Objects.customer_info customer_info
        {
            get
            {
                return _customer_info;
            }
            set
            {
                _customer_info = value;
            }
        }

        /// <summary>
        /// The request fields come back as strings. That includes f_action, which the Authorization
        /// request holds as an int, and the recurring values, which it holds as nullable int and
        /// DateTime.
        /// </summary>
        public string f_action { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public string f_customer_ip { get; set; }
        public string f_language { get; set; }
        public string f_login { get; set; }

        public global::Po.Requests.Authorization.Objects.f_order_cart f_order_cart
        {
            get
            {
                return _f_order_cart;
            }
            set
            {
                _f_order_cart = value;
            }
        }

        public string f_order_number { get; set; }
        public string f_order_string { get; set; }
        public string f_recurring_expiration_date { get; set; }
        public string f_recurring_frequency { get; set; }
        public string f_sequence { get; set; }
        public string f_test_request { get; set; }
        public string f_timestamp { get; set; }
        public string f_website { get; set; }

        public global::Po.Requests.Authorization.Objects.merchants_fields merchants_fields
        {
            get
            {
                return _merchants_fields;
            }
            set
            {
                _merchants_fields = value;
            }
        }

        public global::Po.Requests.Authorization.Objects.transaction_relay_response transaction_relay_response
        {
            get
            {
                return _transaction_relay_response;
            }
            set
            {
                _transaction_relay_response = value;
            }
        }

        /// <summary>
        /// f_auth_minutes is likewise a string here, although Authorization holds it as an int.
        /// </summary>
        public string f_auth_minutes { get; set; }
        public string f_rate { get; set; }
    }

    //payments
    public class payments : XmlNodeBase
    {
        /// <summary>
        /// Starts as an empty list, so a date with no payments gives payments.payment.Count == 0
        /// instead of a null list; assigning null through the setter removes that guarantee.
        /// </summary>
        private List<order> _payments = new List<order>();

        /// <summary>
        /// The property is named payment although it returns the whole list; each element is one
        /// order.
        /// </summary>
        public List<order> payment
        {
            get
            {
                return _payments;
            }
            set
            {
                _payments = value;
            }
        }
    }

    //order
    public class order : XmlNodeBase
    {
        /// <summary>
        /// Created with the order, so order.tranzaction is never null until it is reassigned.
        /// </summary>
        private tranzaction _tranzaction = new tranzaction();

        public string f_order_number { get; set; }

        public tranzaction tranzaction
        {
            get
            {
                return _tranzaction;
            }
            set
            {
                _tranzaction = value;
            }
        }
    }

    //po_query
    public class po_query_response : XmlNodeBase
    {
        /// <summary>
        /// Error code and reason default to empty strings, so a caller can test them without a null
        /// check.
        /// </summary>
        private string _po_error_code = "";

        public string po_error_code
        {
            get
            {
                return _po_error_code;
            }
            set
            {
                _po_error_code = value;
            }
        }

        private string _po_error_reason = "";

        public string po_error_reason
        {
            get
            {
                return _po_error_reason;
            }
            set
            {
                _po_error_reason = value;
            }
        }

        /// <summary>
        /// Created with the response, so iterating payments.payment works even when nothing was
        /// filled in.
        /// </summary>
        private payments _payments = new payments();

        public payments payments
        {
            get
            {
                return _payments;
            }
            set
            {
                _payments = value;
            }
        }
    }

    //status_cc
    public class status_cc : XmlNodeBase
    {
        /// <summary>
        /// Timestamp and code stay raw strings. status_fin1, status_fin2, status_sc and
        /// status_security repeat the same pair and differ only in type name.
        /// </summary>
        private string _timestamp = "";

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        private string _code = "";

        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
    }

    //status_fin1
    public class status_fin1 : XmlNodeBase
    {
        private string _timestamp = "";

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        private string _code = "";

        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
    }

    //status_fin2
    public class status_fin2 : XmlNodeBase
    {
        private string _timestamp = "";

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        private string _code = "";

        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
    }

    /// <summary>
    /// Same timestamp-and-code shape as the other status types, kept as its own type.
    /// </summary>
    public class status_sc : XmlNodeBase
    {
        private string _timestamp = "";

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        private string _code = "";

        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
    }

    //status_security
    public class status_security : XmlNodeBase
    {
        private string _timestamp = "";

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }

        private string _code = "";

        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
    }

    //tranzaction
    public class tranzaction : XmlNodeBase
    {
        /// <summary>
        /// All five status objects and the embedded request are created with the transaction. A
        /// reader can go straight to, for example, tranzaction.status_fin1.code and get an empty
        /// string rather than a null reference.
        /// </summary>
        private status_fin1 _status_fin1 = new status_fin1();
        private status_fin2 _status_fin2 = new status_fin2();
        private status_cc _status_cc = new status_cc();
        private status_security _status_security = new status_security();
        private status_sc _status_sc = new status_sc();
        private xml_auth_request _xml_auth_request = new xml_auth_request();

        /// <summary>
        /// Unlike the Query namespace tranzaction, this one has no x_rrn and adds x_parent_trans_id
        /// and the embedded authorization request.
        /// </summary>
        public string f_login { get; set; }
        public string f_website { get; set; }
        public string f_test_request { get; set; }
        public string x_time_stamp { get; set; }
        public string f_amount { get; set; }
        public string f_currency { get; set; }
        public string x_auth_code { get; set; }
        public string f_ip { get; set; }

        public status_fin1 status_fin1
        {
            get
            {
                return _status_fin1;
            }
            set
            {
                _status_fin1 = value;
            }
        }

        public status_fin2 status_fin2
        {
            get
            {
                return _status_fin2;
            }
            set
            {
                _status_fin2 = value;
            }
        }

        public status_cc status_cc
        {
            get
            {
                return _status_cc;
            }
            set
            {
                _status_cc = value;
            }
        }

        public status_security status_security
        {
            get
            {
                return _status_security;
            }
            set
            {
                _status_security = value;
            }
        }

        public status_sc status_sc
        {
            get
            {
                return _status_sc;
            }
            set
            {
                _status_sc = value;
            }
        }

        /// <summary>
        /// Shipping company, AWB and card type are auto-properties with no backing field, so they
        /// stay null when not set.
        /// </summary>
        public string f_shipping_company { get; set; }
        public string f_awb { get; set; }
        public string f_cc_type { get; set; }
        public string x_trans_id { get; set; }
        /// <summary>
        /// Parent transaction id, stored as text; nothing here checks it against another entry.
        /// </summary>
        public string x_parent_trans_id { get; set; }

        /// <summary>
        /// The authorization request embedded for this transaction, reached through
        /// xml_auth_request.po_auth_request.
        /// </summary>
        public xml_auth_request xml_auth_request
        {
            get
            {
                return _xml_auth_request;
            }
            set
            {
                _xml_auth_request = value;
            }
        }
    }
}
