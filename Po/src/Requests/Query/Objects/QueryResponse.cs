/*
 * Maps a single-order query response. po_query_response carries the error code and reason, a trx
 * string, the order and the stored payment token. The order holds its number and one tranzaction,
 * which holds the transaction fields plus five status objects, each a timestamp and a code. Every
 * nested object is created along with its owner, so response.order.tranzaction.status_cc.code can
 * be read without null checks unless a setter was given null. Fields with backing fields start as
 * empty strings, while auto-properties start as null.
 */
using Po.Requests.Abstract;
using System.Xml.Serialization;

namespace Po.Requests.Query.Objects
{
	/// <summary>
	/// Card token details; all fields, expiry timestamps included, are plain strings with no
	/// parsing here.
	/// </summary>
	public class po_payment_token : XmlNodeBase
	{
		public string token { set; get; }
		public string token_expire_timestamp { set; get; }
		public string cc_6x4 { set; get; }
		public string cc_issuer_name { set; get; }
		public string cc_issuer_country { set; get; }
		public string cc_expire_timestamp { set; get; }
		public string f_first_name { set; get; }
		public string f_last_name { set; get; }
	}

	/// <summary>
	/// One transaction of the order. The five status members share one shape but are distinct
	/// types. All of them are created with the transaction, so reading their code never meets null
	/// unless a setter assigned null.
	/// </summary>
	public class tranzaction : XmlNodeBase
	{
		private status_fin1 _status_fin1 = new status_fin1();
		private status_fin2 _status_fin2 = new status_fin2();
		private status_cc _status_cc = new status_cc();
		private status_security _status_security = new status_security();
		private status_sc _status_sc = new status_sc();

		public string x_trans_id { get; set; }
		public string x_time_stamp { get; set; }
		public string f_ip { get; set; }
		public string f_login { get; set; }
		public string f_website { get; set; }
		public string f_test_request { get; set; }
		/// <summary>
		/// Amount and currency are strings; no numeric or currency check happens here.
		/// </summary>
		public string f_amount { get; set; }
		public string f_currency { get; set; }
		public string x_auth_code { get; set; }
		public string f_shipping_company { get; set; }
		public string f_awb { get; set; }
		public string f_cc_type { get; set; }
		public string x_rrn { get; set; }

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
	}

	/// <summary>
	/// Root object for a single query result. The error fields default to empty strings, and order
	/// and po_payment_token exist from construction on.
	/// </summary>
	public class po_query_response : XmlNodeBase
	{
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

		private order _order = new order();

		public order order
		{
			get
			{
				return _order;
			}
			set
			{
				_order = value;
			}
		}

		private string _trx = "";

		public string trx
		{
			get
			{
				return _trx;
			}
			set
			{
				_trx = value;
			}
		}

		/// <summary>
		/// This backing field is public, so the token can be replaced through either the field or
		/// the property; both refer to the same object.
		/// </summary>
		public po_payment_token _po_payment_token = new po_payment_token();

		public po_payment_token po_payment_token
		{
			get
			{
				return _po_payment_token;
			}
			set
			{
				_po_payment_token = value;
			}
		}
	}
}
