/*
 * Implements the blog service interface as an XML-RPC client. Each API method packs its arguments
 * into strings, dictionaries and arrays, and Call serializes them into a methodCall document,
 * posts it to Url and parses the methodResponse back into the same kinds of objects. WriteValue
 * and ReadValue recurse to map .NET values to XML-RPC types and back. MapAll turns a returned
 * array of structs into an array of the interface's result structs by matching field names. Every
 * request goes to Url, so it must be set before any API call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using BlogWriter.Interface.BlogAPI;

namespace BlogWriter.Core.Blog
{
    /// <summary>
    /// MetaWeblog API 客户端(XML-RPC)
    /// </summary>
    public class MetaWeblog : IBlogAPI
    {
        private string mUrl;

        public string Url
        {
            get { return mUrl; }
            set { mUrl = value; }
        }

        #region IBlogAPI 成员

        public string NewPost(string blogid, string username, string password, Post post, bool publish)
        {
            Dictionary<string, object> content = new Dictionary<string, object>();
            content["title"] = post.Title;
            content["description"] = post.Content;
            // A null category list is sent as an empty array; passing null itself would go down
            // WriteValue's string branch and be written as an empty string.
            content["categories"] = post.Categories ?? new string[0];
            // The returned post id is turned into text whatever its XML-RPC type, e.g. an int 42
            // becomes "42".
            return Call("metaWeblog.newPost", blogid, username, password, content, publish).ToString();
        }

        public BlogInfo[] GetUsersBlogs(string appKey, string username, string password)
        {
            // The response must be an array of structs; MapAll copies the members whose names
            // match BlogInfo's fields.
            return MapAll<BlogInfo>(Call("blogger.getUsersBlogs", appKey, username, password));
        }

        public CategoryInfo[] GetCategories(string blogid, string username, string password)
        {
            return MapAll<CategoryInfo>(Call("metaWeblog.getCategories", blogid, username, password));
        }

        public string NewMediaObject(string blogid, string username, string password, string filepath)
        {
            Dictionary<string, object> file = new Dictionary<string, object>();
            file["name"] = Path.GetFileName(filepath);
            // The MIME type is looked up from the file extension, and the whole file is read into
            // memory and sent as base64.
            file["type"] = System.Web.MimeMapping.GetMimeMapping(filepath);
            file["bits"] = System.IO.File.ReadAllBytes(filepath);
            IDictionary<string, object> result = (IDictionary<string, object>)Call("metaWeblog.newMediaObject", blogid, username, password, file);
            // The url member of the response struct is looked up without regard to case, because
            // ReadValue builds struct dictionaries that way.
            return (string)result["url"];
        }

        #endregion

        #region XML-RPC

        /// <summary>
        /// 调用远程方法;服务器返回 fault 时抛出带 faultString 的异常
        /// </summary>
        public object Call(string methodName, params object[] args)
        {
            StringBuilder request = new StringBuilder();
            // The writer must be disposed before request.ToString is read, so that every element
            // is closed and flushed into the builder.
            using (XmlWriter w = XmlWriter.Create(request))
            {
                w.WriteStartElement("methodCall");
                w.WriteElementString("methodName", methodName);
                w.WriteStartElement("params");
                // Each argument becomes one param element in the order given, so args must follow
                // the remote method's parameter order.
                foreach (object arg in args)
                {
                    w.WriteStartElement("param");
                    WriteValue(w, arg);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }

            WebClient client = new WebClient();
            client.Headers[HttpRequestHeader.ContentType] = "text/xml";
            // The request body is UTF-8 text sent as text/xml, and the raw response bytes are
            // parsed directly as XML.
            byte[] response = client.UploadData(Url, Encoding.UTF8.GetBytes(request.ToString()));
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(response));

            // A fault response carries a struct in place of params; its faultString becomes the
            // message of a plain Exception.
            XmlNode fault = doc.SelectSingleNode("/methodResponse/fault/value");
            if (fault != null)
            {
                throw new Exception(((IDictionary<string, object>)ReadValue(fault))["faultString"].ToString());
            }
            // Only the first param is read, because an XML-RPC response carries a single return
            // value.
            return ReadValue(doc.SelectSingleNode("/methodResponse/params/param/value"));
        }

        private static void WriteValue(XmlWriter w, object value)
        {
            w.WriteStartElement("value");
            // Null is written as an empty string, since XML-RPC has no null type.
            if (value == null || value is string) w.WriteElementString("string", (string)value ?? "");
            else if (value is int) w.WriteElementString("int", value.ToString());
            else if (value is bool) w.WriteElementString("boolean", (bool)value ? "1" : "0");
            else if (value is byte[]) w.WriteElementString("base64", Convert.ToBase64String((byte[])value));
            else if (value is IDictionary<string, object>)
            {
                w.WriteStartElement("struct");
                // A dictionary becomes a struct with one member per key, written in the
                // dictionary's enumeration order and recursing for nested values.
                foreach (KeyValuePair<string, object> member in (IDictionary<string, object>)value)
                {
                    w.WriteStartElement("member");
                    w.WriteElementString("name", member.Key);
                    WriteValue(w, member.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            else
            {
                // Any other value is treated as a sequence and written as an array, with each item
                // passed back through WriteValue.
                w.WriteStartElement("array");
                w.WriteStartElement("data");
                foreach (object item in (IEnumerable)value) WriteValue(w, item);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static object ReadValue(XmlNode value)
        {
            XmlElement e = value.SelectSingleNode("*") as XmlElement;
            // A value with no child type element is a string under XML-RPC rules, e.g.
            // <value>abc</value> returns "abc".
            if (e == null) return value.InnerText;
            switch (e.Name)
            {
                case "int":
                case "i4": return int.Parse(e.InnerText);
                // Trim allows whitespace around the digit; any text other than "1" reads as false.
                case "boolean": return e.InnerText.Trim() == "1";
                case "base64": return Convert.FromBase64String(e.InnerText);
                case "struct":
                    // Member names are compared without regard to case, so lookups such as
                    // "faultString" or "blogid" work whatever case the server uses.
                    Dictionary<string, object> members = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (XmlNode member in e.SelectNodes("member"))
                        members[member.SelectSingleNode("name").InnerText] = ReadValue(member.SelectSingleNode("value"));
                    return members;
                case "array":
                    List<object> items = new List<object>();
                    foreach (XmlNode item in e.SelectNodes("data/value")) items.Add(ReadValue(item));
                    return items.ToArray();
                // Types without a case of their own, such as string, double or dateTime.iso8601,
                // come back as raw text.
                default: return e.InnerText;
            }
        }

        /// <summary>
        /// 按名称(不分大小写)将 struct 的成员填入 T 的同名字段;struct 中没有的字段保持 null
        /// </summary>
        private static T[] MapAll<T>(object array) where T : struct
        {
            // The argument must be the object[] that ReadValue returns for an array, and each item
            // a struct dictionary; anything else fails the casts.
            object[] items = (object[])array;
            T[] result = new T[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                // T is boxed once so that FieldInfo.SetValue changes this boxed copy, which is
                // then unboxed into the result; setting fields on an unboxed T would change only a
                // temporary copy.
                object boxed = new T();
                IDictionary<string, object> members = (IDictionary<string, object>)items[i];
                foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
                {
                    object v;
                    // Each matched member is stored as text through Convert.ToString, e.g. an int
                    // 7 becomes "7", so this only works for string fields.
                    if (members.TryGetValue(field.Name, out v)) field.SetValue(boxed, Convert.ToString(v));
                }
                result[i] = (T)boxed;
            }
            return result;
        }

        #endregion
    }
}
