using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace Po.Requests.Abstract
{
	public abstract class RequestBase : XmlBase
	{
		/// <summary>
		/// Schema URLs, SOAP action and node name are set by each concrete request's constructor.
		/// </summary>
		public string ValidationF_MessageSchemaUrl = "";
		public string ValidationResponseSchemaUrl = "";
        public string ValidationSoapResponseSchemaUrl = "";
        public string ValidationResponseSchemaUrlAuth = "";
        public string SoapAction = "";
		public string XmlNodeName = "";
		public bool HasError = false;
		public po_error _error = new po_error(); 

		/// <summary>
		/// Response method to be implemented by every request
		/// </summary>
		protected abstract XmlNodeBase Response(XmlNode f_relay_message);

		/// <summary>
		/// Sends a request to the PO server and returns an XmlNode containing the response
		/// </summary>
		/// <returns>XmlNode</returns>
		public virtual XmlNode Request()
		{
			XmlDocument xmlDoc;
			try
			{
				xmlDoc = new XmlDocument();
				XmlNode xml_node = ToXml(this, xmlDoc);
				// This check runs after ToXml but before any network call, so a missing schema URL
				// fails fast.
				if(string.IsNullOrEmpty(ValidationF_MessageSchemaUrl)) throw new Exception("Completati Web.config/configuration/po/schemas/actiune/f_message sau Po.schemas_actiune_f_message");
				ValidareXML(ValidationF_MessageSchemaUrl);
				po_request request = new po_request();
				// A fresh random key for each request encrypts the payload, and the key itself is
				// RSA-encrypted so only the gateway can read it.
				string aes_key = GenerateAesKey();
				request.f_login = Po.merchant_f_login;
				if(string.IsNullOrEmpty(request.f_login)) throw new Exception("Completati  Web.config/configuration/po/merchant/f_login sau Po.merchant_f_login");

				BelleTec.Security security = new BelleTec.Security();
				security.Algorithm = "rijndael-128";
				security.AesKey = aes_key;
				security.Iv = Po.merchant_ivAuth;
				security.HexEncode = true;
				if(string.IsNullOrEmpty(security.Iv)) { throw new Exception("Completati Web.config/configuration/po/merchant/ivAuth sau Po.merchant_ivAuth"); }
				
				// The payload is serialized again here from xml_node, independently of the
				// validation call above.
				request.f_message = security.Encrypt(xml_node.OuterXml);

				BelleTec.Security security1 = new BelleTec.Security();
				security1.Algorithm = "rsa";
				security1.RsaPublicKey = Po.merchant_publicKey;
				if(string.IsNullOrEmpty(security1.RsaPublicKey)) { throw new Exception("Completati Web.config/configuration/po/merchant/publicKey sau Po.merchant_publicKey"); }
				request.f_crypt_message = security1.Encrypt(aes_key);

				XmlNode mainNode = request.ToXml(request, xmlDoc);
				// The declaration must be appended before the root so that the request's
				// validation finds the root at ChildNodes[1].
				xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
				xmlDoc.AppendChild(mainNode);
				string request_ = mainNode.OuterXml;

				if(string.IsNullOrEmpty(Po.schemas_request)) { throw new Exception("Completati Web.config/configuration/po/request sau Po.schemas_request"); }
				request.ValidareXML(xmlDoc, Po.schemas_request);


				if(string.IsNullOrEmpty(Po.end_point_uri)) {  throw new Exception("Completati Web.config/configuration/po/endpoint_uri  sau Po.end_point_uri"); }
				if(string.IsNullOrEmpty(Po.merchant_relay_response_f_relay_method)) { throw new Exception("Completati Web.config/configuration/po/merchant/relay_response/f_relay_method sau Po.merchant_relay_response_f_relay_method"); }
				
				var myHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Po.end_point_uri);
				myHttpWebRequest.ContentType = "text/xml; charset=utf-8";
				myHttpWebRequest.UserAgent = "PlatiOnline-SOAP";
				myHttpWebRequest.Headers.Add("SOAPACTION", SoapAction);
				myHttpWebRequest.Method = "POST";
				// Length counts characters, not UTF-8 bytes, so non-ASCII content makes it differ
				// from the bytes actually written.
				myHttpWebRequest.ContentLength = xmlDoc.OuterXml.Length;
				string result = "";
				try{
					using (var streamWriter = new StreamWriter(myHttpWebRequest.GetRequestStream()))
					{
						streamWriter.Write(xmlDoc.OuterXml);
					}

					using (var streamReader = new StreamReader(myHttpWebRequest.GetResponse().GetResponseStream()))
					{
						result = streamReader.ReadToEnd();

					}
				
				}catch{  throw new Exception("<strong>ERROR</strong>: Nu am putut comunica cu serverul PO!" );}
				// Strips only the CDATA markers, so embedded XML inside CDATA is parsed as real
				// elements.
				result = removeCdata(result);//removing CDATA charachters

				XmlDocument soap_response = new XmlDocument();
				soap_response.XmlResolver = null;
				soap_response.LoadXml(result);
				string schemaurl = "";
				// Authorization replies use their own response schema and also require a relay
				// response URL to be set.
				if (XmlNodeName == "po_auth_request")
				{
					if (string.IsNullOrEmpty(Po.merchant_relay_response_f_relay_response_url)) { throw new Exception("Completati Web.config/configuration/po/merchant/relay_response/f_relay_response_url sau Po.merchant_relay_response_f_relay_response_url"); }
					if (string.IsNullOrEmpty(ValidationResponseSchemaUrlAuth)) { throw new Exception("Completati Web.config/configuration/po/authorization/url_response sau Po.schemas_authorization_url_response"); }
					schemaurl = ValidationResponseSchemaUrlAuth;
				}
				else {
					if (string.IsNullOrEmpty(ValidationResponseSchemaUrl)) { throw new Exception("Completati Web.config/configuration/po/actiune/response sau Po.schemas_actiune_response "); }
					schemaurl = ValidationResponseSchemaUrl;
				}

				this.ValidareXML(soap_response, schemaurl);

				this.HasError = false;
				return soap_response.DocumentElement;
			}
			catch (Exception ex)
			{
				this.HasError = true;
				xmlDoc = new XmlDocument();
				this._error.Error = ex.Message;
				return this._error.ToXml(this._error,xmlDoc);
			}

		}
		public virtual T Request<T>()
		{
			XmlNode result = this.Request();
			if (typeof(T).Equals(typeof(XmlNode)))
			{
				// Calling Request<XmlNode>() returns the raw node unchanged, including the error
				// node on failure.
				return (T)Convert.ChangeType(result, typeof(XmlNode));
			}
			else if (typeof(T).BaseType == typeof(XmlNodeBase))
			{
				XmlNodeBase ret = (XmlNodeBase)Activator.CreateInstance(typeof(T));
				// On error an empty, unpopulated instance is returned; the error text is available
				// from GetError.
				if (!this.HasError)
					ret.FromXml(ret, result);
				return (T)Convert.ChangeType(ret, typeof(T));
			}
			else return default(T);
		}
		public virtual po_error GetError()
		{
			return this._error;
		}
		/// <summary>
		/// Decrypts a relayed notification: RSA with the merchant private key recovers the AES key,
		/// then AES with the ITSN IV recovers the XML.
		/// </summary>
		public virtual XmlNodeBase Response(string f_relay_message,string f_crypt_message)
		{
			if (string.IsNullOrWhiteSpace(f_relay_message))
			{
				throw new Exception("Decriptare raspuns - nu se primeste [f_relay_message]");
			}
			if (string.IsNullOrWhiteSpace(f_crypt_message))
			{
				throw new Exception("Decriptare raspuns - nu se primeste [f_crypt_message]");
			}
			var sec = new BelleTec.Security();
			sec.Algorithm = "rsa";
			sec.RsaPrivateKey = Po.merchant_privateKey; if (string.IsNullOrEmpty(sec.RsaPrivateKey)) throw new Exception("Completati  Web.config/configuration/po/merchant/privateKey sau Po.merchant_privateKey");
			string key = sec.Decrypt(f_crypt_message);
			var sec2 = new BelleTec.Security();
			sec2.Algorithm = "rijndael-128";
			sec2.AesKey = key;
			sec2.Iv = Po.merchant_ivItsn;
			sec2.HexEncode = true;
			if (string.IsNullOrEmpty(sec2.Iv)) throw new Exception("Completati  Web.config/configuration/po/merchant/ivItsn sau Po.merchant_ivItsn");
			string code= sec2.Decrypt(f_relay_message);
			
			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			try
			{
				// CDATA markers are removed before parsing, just as on the outbound reply path.
				xml.LoadXml(removeCdata(code));
			}
			catch (Exception ex)
			{
				throw ex;
			}

			if (string.IsNullOrEmpty(ValidationResponseSchemaUrl)) throw new Exception("Completati Web.config/configuration/po/schemas/actiune_efectuata/response sau Po.schemas_actiune_response");
			ValidareXML(xml, ValidationResponseSchemaUrl);
			return Response(xml.DocumentElement);
		}
		public string GetMd5Hash(string input)
		{
			using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create())
			{
				byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
				System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
				for (int i = 0; i < data.Length; i++)
				{
					sBuilder.Append(data[i].ToString("x2"));
				}
				return sBuilder.ToString();
			}
		}
		private static string GenerateAesKey()
		{
			// 16 random bytes are hex-encoded into a 32-character key string, for example 0x0A
			// becomes "0a".
			byte[] data = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(data);
			}
			System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				sBuilder.Append(data[i].ToString("x2"));
			}
			return sBuilder.ToString();
		}
		public string removeCdata(string s) {
			s = s.Replace("<![CDATA[", "");
			s = s.Replace("]]>", "");
			return s;
		}
	}
}
