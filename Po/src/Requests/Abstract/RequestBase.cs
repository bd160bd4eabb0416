/*
 * Builds a request message from the subclass's own public properties, encrypts it with a fresh
 * random AES key, RSA-encrypts that key with the merchant public key, posts both over HTTP and
 * validates the reply against a schema. Response runs the reverse path for a message received from
 * the server: the private key recovers the AES key, the ivItsn vector decrypts the body, the
 * result is validated and its root goes to the subclass's abstract Response. Merchant fields start
 * from static Po values when the object is built, while subclasses must set XmlNodeName,
 * SoapAction and the schema URLs before calling Request. Request records failure in HasError and
 * _error instead of throwing, Request<T> reads those, and Log writes to one file per instance
 * named from log_action and log_stamp.
 */
using BelleTec;
using Po.Requests.Query.Objects;
using Po.Requests.Settle.Objects;
using Po.Requests.QueryByDate.Objects;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Po.Requests.Void.Objects;
using Po.Requests.Refund.Objects;
using Po.Requests.Authorization.Objects;

namespace Po.Requests.Abstract
{
    /// <summary>
    /// Because ToXml and FromXml treat direct subclasses of RequestBase as roots, a concrete
    /// request must derive from this class directly for its root element to take the XmlNodeName.
    /// </summary>
    public abstract class RequestBase : XmlBase
    {
        /// <summary>
        /// These settings are public fields, not properties, so ToXml, which reflects over public
        /// properties, never writes any of them into the message. This URL validates the message
        /// built from this object, and Request fails if it is empty.
        /// </summary>
        public string ValidationF_MessageSchemaUrl = "";
        /// <summary>
        /// Used by Request for every action except po_auth_request, and by Response for every
        /// decrypted message.
        /// </summary>
        public string ValidationResponseSchemaUrl = "";
        public string ValidationSoapResponseSchemaUrl = "";
        /// <summary>
        /// Replaces ValidationResponseSchemaUrl only when XmlNodeName is po_auth_request.
        /// </summary>
        public string ValidationResponseSchemaUrlAuth = "";

        /// <summary>
        /// Real action value, example: capture-all or account-register
        /// </summary>
        public string SoapAction = "";

        /// <summary>
        /// Parse response to this object
        /// </summary> 
        public string XmlNodeName = "";

        //// INIT FROM CONFIG FILE

        /// <summary>
        /// ID-ul magazin
        /// </summary>
        public string merchant_f_login = Po.merchant_f_login;

        /// <summary>
        /// ID-ul site-ului în contul de plăți
        /// </summary>
        public string merchant_f_website = "";

        /// <summary>
        /// Cheia publică pentru criptarea cheii AES.
        /// </summary>
        public string merchant_publicKey = Po.merchant_publicKey;
        /// <summary>
        /// Cheia privată pentru decriptarea cheii AES din răspuns.
        /// </summary>
        public string merchant_privateKey = Po.merchant_privateKey;

        /// <summary>
        /// Vectorul de inițializare pentru criptarea datelor tranzacției
        /// </summary>
        public string merchant_ivAuth = Po.merchant_ivAuth;

        /// <summary>
        /// Vectorul de inițializare pentru decriptarea răspunsului
        /// </summary>
        public string merchant_ivItsn = Po.merchant_ivItsn;


        /// <summary>
        /// Informații legate de relay response
        /// </summary>
        public string merchant_relay_response_f_relay_method = Po.merchant_relay_response_f_relay_method;
        /// <summary>
        /// Of the relay settings, this class reads only the URL, checked for po_auth_request. It
        /// logs the method and never reads the other two.
        /// </summary>
        public string merchant_relay_response_f_relay_response_url = Po.merchant_relay_response_f_relay_response_url;
        public string merchant_relay_response_f_post_declined = Po.merchant_relay_response_f_post_declined;
        public string merchant_relay_response_f_relay_handshake = Po.merchant_relay_response_f_relay_handshake;
        /// <summary>
        /// An empty value turns logging off. Log tests it before touching the file system.
        /// </summary>
        public string log_path = "";
        public string log_action = "";
        /// <summary>
        /// Captured once when the object is created, so every Log call of one instance goes to the
        /// same file.
        /// </summary>
        public DateTime log_stamp = DateTime.Now;
        //// END INIT FROM CONFIG FILE

        public po_error _error = new po_error();
        /// <summary>
        /// Request sets this to false on success and to true in its catch. Request&lt;T&gt; uses it
        /// to decide whether to fill the result.
        /// </summary>
        public bool HasError = false;


        ////SEND REQUEST

        /// <summary>
        /// returneaza un raspuns de tip po_response; 
        /// nu mai arunca exceptie in caz de eroare, 
        /// in schimb returneaza XML-ul erorii (po_error) si seteaza HasError
        /// </summary>
        /// <returns>XmlDocument</returns>
        public virtual XmlNode Request()
        {
            // Every failure below, including the explicit configuration checks, reaches the single
            // catch at the end, so callers get an error node rather than an exception.
            try
            {
                Log("Request", "...");
                XmlDocument xml = new XmlDocument();
                Log("try parse object to xml", "...");
                // The inner message node is created in xml but not attached. The document gets its
                // root only later, from the outer po_request.
                XmlNode f_message = ToXml(this, xml);
                Log("object parsed xml", "...");


                if (string.IsNullOrEmpty(ValidationF_MessageSchemaUrl))
                {
                    throw new Exception("[Error] po.schemas_actiune_f_message is null or empty");
                }

                Log("Request", "...");
                // This overload builds its own document from this object and downloads the schema,
                // so the message is serialized a second time here.
                ValidareXML(ValidationF_MessageSchemaUrl);
                Log("f_message_xml is valid", "true");

                po_request request = new po_request();
                // A new key for each call: 16 random bytes written as 32 lowercase hex characters,
                // used as the AES key below and as the plaintext for the RSA step.
                string aes_rand_key = GetRandomKey();

                request.f_login = merchant_f_login;

                if (string.IsNullOrEmpty(request.f_login))
                {
                    throw new Exception("[Error] po.merchant_f_login is null or empty");
                }

                Log("f_login", request.f_login);

                Security encrypt_aes = new Security();
                Log("public_key", merchant_publicKey);
                Log("iv_auth", merchant_ivAuth);
                Log("relay_method", merchant_relay_response_f_relay_method);
                Log("relay_response_url", merchant_relay_response_f_relay_response_url);

                ////ENCRYPT request.f_message with a generated AesKey           
                encrypt_aes.Algorithm = "rijndael-128"; //Algoritmul de criptare al datelor tranzactiei este  rijndael-128
                // The body is encrypted here with the same aes_rand_key that is RSA-encrypted for
                // the server below. Both steps must use the key from this call.
                encrypt_aes.AesKey = aes_rand_key;
                encrypt_aes.Iv = merchant_ivAuth;
                encrypt_aes.HexEncode = true;
                if (string.IsNullOrEmpty(encrypt_aes.Iv))
                {
                    throw new Exception("[Error] po.merchant_ivAuth is null or empty");
                }

                // Only the serialized inner message is encrypted. The outer po_request carries the
                // result as text in f_message.
                request.f_message = encrypt_aes.Encrypt(f_message.OuterXml);
                Log("f_message", request.f_message);
                //// END 

                //// ENCRYPT request.f_crypt_message with the merchant.PublicKey
                Security encrypt_rsa = new Security();
                encrypt_rsa.Algorithm = "rsa";
                encrypt_rsa.RsaPublicKey = merchant_publicKey;
                encrypt_rsa.logPath = this.log_path;

                if (string.IsNullOrEmpty(encrypt_rsa.RsaPublicKey))
                {
                    throw new Exception("[Error] po.merchant_publicKey is null");
                }

                Log("publicKey", merchant_publicKey);
                // The hex key string itself is what gets encrypted with the public key, so the
                // receiving side gets back the same 32-character string.
                request.f_crypt_message = encrypt_rsa.Encrypt(aes_rand_key);
                Log("f_crypt_message", request.f_crypt_message);

                //// END

                //// GET xmlNode from po_request (f_message and f_crypt_message)
                XmlNode po_message = request.ToXml(request, xml);
                // The declaration is appended before the root because XmlDocument accepts a
                // declaration only as the first node.
                xml.AppendChild(xml.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
                xml.AppendChild(po_message);

                //// VALIDATE _po_message
                if (string.IsNullOrEmpty(Po.schemas_request))
                {
                    throw new Exception("[Error] po.schemas_request is null");
                }

                // Validation adds the Po.schemas_request schema to xml.Schemas, where it remains
                // for the rest of the call.
                request.ValidareXML(xml, Po.schemas_request);
                Log("request_url", Po.end_point_uri);
                Log("request_xml", xml.OuterXml);
                Log("request_xml_validation", "true");
                //// END

                //// POST po_message
                if (string.IsNullOrEmpty(Po.end_point_uri))
                {
                    throw new Exception("[Error] po.end_point_uri is null or empty");
                }

                // This setting is process-wide. Later connections anywhere in the application use
                // this protocol set until it is assigned again, and ValidareXML narrows it to TLS
                // 1.2 alone.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest _request = (HttpWebRequest)WebRequest.Create(Po.end_point_uri);
                _request.ContentType = "text/xml; charset=utf-8";
                _request.UserAgent = "PlatiOnline-SOAP";
                _request.Headers.Add("SOAPACTION", SoapAction);
                _request.Method = "POST";
                // The length counts UTF-8 bytes, matching StreamWriter's default UTF-8 output, so
                // multi-byte characters do not cut the body short.
                _request.ContentLength = Encoding.UTF8.GetByteCount(xml.OuterXml);

                string response = "";

                try
                {
                    // Disposing the writer closes the request stream, which must happen before
                    // GetResponse sends the request.
                    using (StreamWriter streamWriter = new StreamWriter(_request.GetRequestStream()))
                    {
                        streamWriter.Write(xml.OuterXml);
                    }
                    using (StreamReader streamReader = new System.IO.StreamReader(_request.GetResponse().GetResponseStream()))
                    {
                        response = streamReader.ReadToEnd();
                        Log("response", response);
                    }
                }
                catch (Exception ex)
                {
                    Log("communication_error", ex.Message);
                    // The original message goes only to the log, so _error.Error just says the
                    // server could not be reached. HTTP error statuses also end here, because
                    // GetResponse throws on them.
                    throw new Exception("[ERROR] Can't communicate with PO server");
                }
                //// END

                //// PARSE XML RESPONSE
                response = removeCdata(response);
                XmlDocument po_response = new XmlDocument();

                try
                {
                    // CDATA markers were stripped just before this, so their content is parsed as
                    // markup. On failure the raw response text goes into the error message.
                    po_response.LoadXml(response); //xml.outerxml UTF-8
                }
                catch
                {
                    throw new Exception("[Error] Failed to parse po_response as XML: " + response);
                }
                string po_ResponseSchemaUrl_Overwrite;
                // Only authorization requests need the relay URL configured and use their own
                // response schema. Every other action shares ValidationResponseSchemaUrl.
                if (XmlNodeName == "po_auth_request")
                {
                    if (string.IsNullOrEmpty(merchant_relay_response_f_relay_response_url))
                    {
                        throw new Exception("[Error] po.merchant_relay_response_f_relay_response_url is null or empty");
                    }

                    if (string.IsNullOrEmpty(ValidationResponseSchemaUrlAuth))
                    {
                        throw new Exception("[Error] po.schemas_authorization_url_response is null or empty");
                    }

                    po_ResponseSchemaUrl_Overwrite = ValidationResponseSchemaUrlAuth;
                }
                else
                {
                    if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
                    {
                        throw new Exception("[Error] po.schemas_actiune_response is null or empty");
                    }

                    po_ResponseSchemaUrl_Overwrite = ValidationResponseSchemaUrl;

                }
                ValidareXML(po_response, po_ResponseSchemaUrl_Overwrite);
                Log("response_xml is valid", "true");

                HasError = false;

                // The root element stays attached to po_response, so callers can still reach the
                // whole document through OwnerDocument.
                return po_response.DocumentElement;

            }
            catch (Exception e)
            {
                Log("Eroare", e.Message);

                // Every call reuses the same _error instance, and a later success resets HasError
                // but leaves _error.Error as it was.
                HasError = true;
                _error.Error = e.Message;
                return _error.ToXml(_error, new XmlDocument());
            }
        }

        /// <summary>
        /// grab response and convert to generic object: empty object if error
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual T Request<T>()
        {
            // The expected result type picks the log file prefix, and it must be set before
            // Request runs because Log builds the file name from it. A type matching none of these
            // checks keeps the earlier log_action, empty by default.
            if (typeof(T) == typeof(Authorization.Objects.po_auth_url_response))
            {
                log_action = "authorization";
            }
            if (typeof(T) == typeof(AuthorizationToken.Objects.po_auth_by_token_response))
            {
                log_action = "authorization_token";
            }
            if (typeof(T) == typeof(Query.Objects.po_query_response))
            {
                log_action = "query";
            }
            if (typeof(T) == typeof(po_void_response))
            {
                log_action = "void";
            }
            if (typeof(T) == typeof(po_settle_response))
            {
                log_action = "settle";
            }
            if (typeof(T) == typeof(po_refund_response))
            {
                log_action = "refund";
            }
            if (typeof(T) == typeof(Sms.Objects.po_sms_response))
            {
                log_action = "sms";
            }
            if (typeof(T) == typeof(QueryByDate.Objects.po_query_response))  
            {
                log_action = "query-date";
            }
            XmlNode po_response = Request();
            // Callers asking for XmlNode get the raw result, which on failure is the po_error
            // element.
            if (typeof(T) == typeof(XmlNode))
            {
                return (T)(object)po_response;
            }
            // Only direct subclasses of XmlNodeBase are created and filled. On error the object
            // keeps its default values, and any other T gets default(T), which is null for
            // reference types.
            if (typeof(T).BaseType == typeof(XmlNodeBase))
            {
                XmlNodeBase new_object = (XmlNodeBase)Activator.CreateInstance(typeof(T));
                if (!HasError)
                {
                    new_object.FromXml(new_object, po_response);
                }
                // The object already has type T, so ChangeType returns it unchanged and this acts
                // as a plain cast.
                return (T)Convert.ChangeType(new_object, typeof(T));
            }

            return default(T);
        }

        /// <summary>
        /// Translate response to po_error
        /// </summary>
        /// <returns></returns>
        public virtual po_error GetError()
        {
            return _error;
        }

        /// <summary>
        /// Subclasses turn the validated root of a decrypted server message into their typed
        /// result. The public overload below calls this as its last step.
        /// </summary>
        protected abstract XmlNodeBase Response(XmlNode f_relay_message);

        /// <summary>
        /// RECEIVE RESPONSE
        /// </summary>
        /// <param name="f_relay_message">(original)</param>
        /// <param name="f_crypt_message">(decript at merchant)</param>
        /// <returns></returns>
        public virtual XmlNodeBase Response(string f_relay_message, string f_crypt_message)
        {

            // Unlike Request, this method throws on any problem instead of setting HasError and
            // _error.
            if (string.IsNullOrEmpty(f_relay_message))
            {
                throw new Exception("[Error] f_relay_message or f_itsn_message is null or empty");
            }

            Log("f_relay_message", f_relay_message);
            if (string.IsNullOrEmpty(f_crypt_message))
            {
                throw new Exception("[Error] f_crypt_message is null or empty");
            }

            Log("f_crypt_message", f_crypt_message);

            //// DECRYPT RESPONSE
            Security decrypt_rsa = new Security();
            decrypt_rsa.Algorithm = "rsa";
            decrypt_rsa.RsaPrivateKey = merchant_privateKey;
            if (string.IsNullOrEmpty(decrypt_rsa.RsaPrivateKey))
            {
                throw new Exception("[Error] po.merchant_privateKey is null or empty");
            }

            // The decrypted string serves directly as the AES key, which matches Request, where
            // the hex key string was the RSA plaintext.
            string rand_aes_key = decrypt_rsa.Decrypt(f_crypt_message);
            //// END 

            //// DECODE RESPONSE
            Security decrypt_aes = new Security();
            decrypt_aes.Algorithm = "rijndael-128";
            decrypt_aes.AesKey = rand_aes_key;
            // Incoming messages use the ivItsn vector, not the ivAuth vector used when sending.
            decrypt_aes.Iv = merchant_ivItsn;
            decrypt_aes.HexEncode = true;
            if (string.IsNullOrEmpty(decrypt_aes.Iv))
            {
                throw new Exception("[Error] po.merchant_ivIts is null or empty");
            }

            Log("merchant_ivItsn", merchant_ivItsn);
            string f_relay_message_decrypt = decrypt_aes.Decrypt(f_relay_message);
            Log("f_relay_message_decrypt", f_relay_message_decrypt);

            XmlDocument po_message = new XmlDocument();
            try
            {
                // CDATA markers are removed before parsing, the same way Request treats the
                // server's reply.
                po_message.LoadXml(removeCdata(f_relay_message_decrypt));
            }
            catch (Exception e)
            {
                Log("Error", e.Message);
                throw e;
            }

            if (string.IsNullOrEmpty(ValidationResponseSchemaUrl))
            {
                throw new Exception("[Error] po.schemas_actiune_response is null or empty");
            }

            // This always uses ValidationResponseSchemaUrl, even for messages tied to
            // authorization, whose replies Request checks against ValidationResponseSchemaUrlAuth.
            ValidareXML(po_message, ValidationResponseSchemaUrl);
            Log("f_relay_message_decrypt is valid", "true");
            //// END DECODE RESPONSE

            return Response(po_message.DocumentElement);

        }


        /// <summary>
        /// A null input throws from Encoding.GetBytes. Any other input gives exactly 32 lowercase
        /// hex characters.
        /// </summary>
        public string GetMd5Hash(string input)
        {
            // Create a new instance of the MD5 object.
            using (MD5 md5Hash = MD5.Create())
            {
                // Convert the input string to a byte array and compute the hash.
                byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

                // Create a new StringBuilder to collect the bytes and create a string.
                StringBuilder sBuilder = new StringBuilder();

                // Loop through each byte of the byte array, format each one as a hexadecimal string, and concatenate with each other.
                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }
                // Return the hexadecimal string.
                return sBuilder.ToString();
            }
        }

        /// <summary>
        /// Genereaza o cheie aleatoare de 16 octeti, codata hexazecimal
        /// </summary>
        /// <returns></returns>
        private string GetRandomKey()
        {
            // Each byte becomes two characters, so for example the bytes 0x0A and 0xFF give 0aff,
            // and 16 bytes always give 32 characters.
            byte[] data = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(data);
            }

            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// verifica daca e setat log_path (in Web.config/configuration/po/log/auth_path) si logheaza intrarile si iesirile
        /// </summary>
        /// <param name="title"></param>
        /// <param name="log"></param>
        public void Log(string title, string log)
        {
            // Only an empty string turns logging off here. Any exception from the file operations
            // is swallowed, so logging never interrupts a request.
            if (log_path != "")
            {
                try
                {
                    // The file name joins log_action, _po_log_, log_stamp formatted down to
                    // milliseconds, and .txt. Two instances with the same action and the same
                    // stamp share one file.
                    string file = Path.Combine(log_path, log_action + "_po_log_" + log_stamp.ToString("yyyy.MM.dd.HH.mm.ss.fff") + ".txt");
                    // The header is written only when the file does not exist yet, so each file
                    // gets it once.
                    if (!System.IO.File.Exists(file))
                    {
                        System.IO.File.AppendAllText(file, log_action.ToUpper() + " LOG" + Environment.NewLine);
                        System.IO.File.AppendAllText(file, "----------------------------------------------------------------" + Environment.NewLine);
                    }

                    if (System.IO.File.Exists(file))
                    {
                        System.IO.File.AppendAllText(file, "[" + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + "]" + title + ": ");
                        System.IO.File.AppendAllText(file, log + Environment.NewLine);
                        System.IO.File.AppendAllText(file, "----------------------------------------------------------------" + Environment.NewLine);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Every CDATA opening and closing marker is removed wherever it appears, turning CDATA
        /// content into ordinary markup. A null s throws from Replace.
        /// </summary>
        public string removeCdata(string s)
        {
            s = s.Replace("<![CDATA[", "");
            s = s.Replace("]]>", "");
            return s;
        }
    }
}
