/*
 * Parses one raw MIME email, held as a string in EmailContent, into header fields, decoded HTML
 * and plain-text bodies, saved attachments and saved inline images. Header properties cut the text
 * before the first blank line (MailHead), pull a field out with a regex and pass it to
 * DecodeTextLine for encoded-word decoding. MultipartSplit lists each multipart content type with
 * its boundary. MultipartContent narrows the message to the multipart/mixed section, BodyContent
 * narrows that to the multipart/alternative section, and BodyHtml and BodyText split the result on
 * the boundary and decode a part with Base64DeCode or QPUnEncryCode. Every read reparses
 * EmailContent, except that BodyHtml and BodyText return mBodyHtml and mBodyText once those hold
 * text. SaveInsideImages fills those two fields with cid: references rewritten.
 */
using System;
using System.Text.RegularExpressions;

namespace Aldelin.Net.Mail {
    public class MimeHelper {
        /// <summary>
        /// Raw message text, including headers and the body. It is null until assigned, and the
        /// parsing properties dereference it or pass it to Regex, so reading them before content is
        /// set throws.
        /// </summary>
        private string mEmailContent;
        /// <summary>
        /// Cached body strings, filled only by SaveInsideImages. While either holds non-blank text,
        /// the matching BodyHtml or BodyText getter returns it as is, and assigning EmailContent
        /// does not clear it.
        /// </summary>
        private string mBodyHtml;
        private string mBodyText;
        /// <summary>
        /// These four encoding names are written only as a side effect of reading Subject, From,
        /// To, or BodyHtml or BodyText. They stay null until the matching getter has run. After a
        /// read they hold a charset such as "utf-8", or "ansi" when DecodeTextLine found no encoded
        /// word.
        /// </summary>
        public string SubjectEncoding;
        public string FromEncoding;
        public string ToEncoding;
        public string BodyEncoding;

        public MimeHelper() {

        }

        /// <summary>
        /// Stores the raw message without parsing it. All parsing happens lazily in the property
        /// getters.
        /// </summary>
        public MimeHelper(string emailcontent) {
            mEmailContent = emailcontent;
        }

        /// <summary>
        /// 获取或设置邮件内容
        /// </summary>
        public string EmailContent {
            get {
                return mEmailContent;
            }
            set {
                // Skipping the assignment when the value is equal has no other effect. Nothing
                // else is reset here, so body text cached by SaveInsideImages survives a new
                // value.
                if (value != mEmailContent) {
                    mEmailContent = value;
                }
            }
        }

        /// <summary>
        /// Decodes an encoded-word header value of the form "=?charset?B|Q?text?=". It returns a
        /// two-element array: element 0 is the charset name, element 1 is the decoded text. When no
        /// encoded word is found, or the encoding letter is unknown, it returns "ansi" with the
        /// input unchanged. An empty input therefore yields {"ansi", ""}.
        /// </summary>
        private string[] DecodeTextLine(string textline) {
            // Tracing "=?UTF-8?B?xyz?=": the leading \S? takes "=", Charset takes "UTF-8", encode
            // takes "B", subject takes "xyz", and the closing "?=" is consumed by the final part.
            // Because the groups are greedy, a line holding several encoded words is read as one
            // match spanning them all.
            string Pattern = "\\S?\\?(?<Charset>.+)\\?(?<encode>\\S+)\\?(?<subject>.+)\\?\\S?";
            MatchCollection Matches1 = Regex.Matches(textline, Pattern, RegexOptions.Multiline);
            if (Matches1.Count > 0) {
                // Every branch inside the loop returns, so only the first match is ever used.
                foreach (Match MatchItem in Matches1) {
                    GroupCollection GroupRegex = MatchItem.Groups;
                    string Charset = GroupRegex["Charset"].ToString().Replace("\"", "")
                        .Replace(";", "");
                    string Subject = GroupRegex["subject"].ToString();
                    string Encode = GroupRegex["encode"].ToString().Replace("\"", "")
                        .Replace(";", "");
                    // GBK is mapped to GB18030, a superset of GBK that Encoding.GetEncoding can
                    // resolve. QPUnEncryCode and Base64DeCode repeat this mapping for names that
                    // reach them by other paths.
                    if (Charset.ToUpper() == "GBK") {
                        Charset = "GB18030";
                    }
                    if (Encode.ToUpper() == "B") {
                        return new string[] { Charset, Base64DeCode(Subject, Charset) };
                    } else if (Encode.ToUpper() == "Q") {
                        return new string[] { Charset, QPUnEncryCode(Subject, Charset) };
                    } else {
                        // Any encoding letter other than B or Q (checked case-insensitively)
                        // leaves the whole line undecoded, not just the payload.
                        return new string[] { "ansi", textline };
                    }
                }

                return new string[] { "ansi", textline };
            } else {
                return new string[] { "ansi", textline };
            }
        }

        /// <summary>
        /// 获取邮件头
        /// </summary>
        public string MailHead {
            get {
                // Any existing block characters are first turned into "◆", so that only blank
                // lines become split markers. Element 0 is then the text before the first CRLF
                // CRLF, which is the header block. For example, "Subject: Hi\r\nX: 1\r\n\r\nBody"
                // yields "Subject: Hi\r\nX: 1".
                string[] TextContent = EmailContent.Replace("█", "◆")
                    .Replace("\r\n\r\n", "█").Split('█');
                // Without any blank line the split yields one element, and the fixed error marker
                // string is returned in place of headers.
                if (TextContent.Length > 1) {
                    return TextContent[0];
                } else {
                    return "解析错误";
                }
            }
        }

        /// <summary>
        /// 获取邮件标题
        /// </summary>
        public string Subject {
            get {
                string TextContent = "";
                // With Multiline, ^ anchors at each header line. The capture stops at the line
                // end, so only the first physical line of a folded header is read, and trailing
                // spaces before the CRLF stay in the value.
                string Pattern = @"^Subject:\s*(?<title>.*)\s*\r\n";
                MatchCollection Matches1 = Regex.Matches(MailHead, Pattern, RegexOptions.Multiline);
                // When the field occurs more than once, each match overwrites TextContent, so the
                // last occurrence wins.
                foreach (Match MatchItem in Matches1) {
                    GroupCollection GroupRegex = MatchItem.Groups;
                    TextContent = GroupRegex["title"].ToString();
                }
                // If no Subject line matched, an empty string is decoded. SubjectEncoding then
                // becomes "ansi" and the result is "".
                string[] tc = DecodeTextLine(TextContent);
                SubjectEncoding = tc[0];
                return tc[1];
            }
        }

        /// <summary>
        /// 获取邮件发送时间
        /// </summary>
        public string SendDate {
            get {

                string TextContent = "";
                // The Date value is returned raw, with no decoding and no conversion to a date
                // type.
                string Pattern = @"^Date:\s*(?<title>.*)\s*\r\n";
                MatchCollection Matches1 = Regex.Matches(MailHead, Pattern, RegexOptions.Multiline);
                foreach (Match MatchItem in Matches1) {
                    GroupCollection GroupRegex = MatchItem.Groups;
                    TextContent = GroupRegex["title"].ToString();
                }
                return TextContent;
            }
        }

        /// <summary>
        /// 获取邮件发件人
        /// </summary>
        public string Sender {
            get {

                string TextContent = "";
                // Decoded like Subject, but the charset in tc[0] is discarded rather than stored
                // in a field.
                string Pattern = @"^Sender:\s*(?<title>.*)\s*\r\n";
                MatchCollection Matches1 = Regex.Matches(MailHead, Pattern, RegexOptions.Multiline);
                foreach (Match MatchItem in Matches1) {
                    GroupCollection GroupRegex = MatchItem.Groups;
                    TextContent = GroupRegex["title"].ToString();
                }
                string[] tc = DecodeTextLine(TextContent);
                return tc[1];
            }
        }

        /// <summary>
        /// 获取发送者
        /// </summary>
        public string From {
            get {
                string TextContent = "";
                // Unlike Subject, this pattern has no \s* before the CRLF. Trailing spaces
                // therefore end up in the capture.
                string Pattern = @"^From:\s*(?<title>.*)\r\n";
                MatchCollection Matches1 = Regex.Matches(MailHead, Pattern, RegexOptions.Multiline);
                foreach (Match MatchItem in Matches1) {
                    GroupCollection GroupRegex = MatchItem.Groups;
                    TextContent = GroupRegex["title"].ToString();
                }

                if (TextContent.IndexOf("?") > 0) {
                    int p = TextContent.LastIndexOf(">");
                    // The search for '<' starts just before the last '>', so the pair brackets the
                    // final address. When there is no '>' at index 1 or later, p2 is -1, mail is
                    // empty, and the whole value is decoded.
                    int p2 = p > 0 ? TextContent.LastIndexOf("<", p - 1) : -1;
                    string mail = p2 < 0 ? "" : TextContent.Substring(p2, p - p2 + 1);
                    string[] tc = DecodeTextLine(TextContent.Substring(0, TextContent.Length - mail.Length));
                    FromEncoding = tc[0];
                    return tc[1] + mail;

                } else {
                    return TextContent;
                }
            }
        }

        /// <summary>
        /// 获取收件人
        /// </summary>
        public string To {
            get {
                string TextContent = "";
                string Pattern = @"^To:\s*(?<title>.*)\r\n";
                MatchCollection Matches1 = Regex.Matches(MailHead, Pattern, RegexOptions.Multiline);
                foreach (Match MatchItem in Matches1) {
                    GroupCollection GroupRegex = MatchItem.Groups;
                    TextContent = GroupRegex["title"].ToString();
                }

                if (TextContent.IndexOf("?") > 0) {
                    int p = TextContent.LastIndexOf(">");
                    int p2 = p > 0 ? TextContent.LastIndexOf("<", p - 1) : -1;
                    string mail = p2 < 0 ? "" : TextContent.Substring(p2, p - p2 + 1);
                    string[] tc = DecodeTextLine(TextContent.Substring(0, TextContent.Length - mail.Length));
                    ToEncoding = tc[0];
                    return tc[1] + mail;

                } else {
                    return TextContent;
                }
            }
        }

        /// <summary>
        /// 获取多部件邮件类型与分割字符
        /// </summary>
        public string[,] MultipartSplit {
            get {
                // Builds the first match set by trying header spellings and layouts in turn, and
                // stops at the first variant with any match. \s+ before boundary also spans a CRLF
                // plus tab, so a boundary folded onto the next line is still found.
                string Pattern = "\\bContent-Type:\\s?(?<type>\\w+/\\w+);\\s+boundary=(?<flag>\\S+)";
                MatchCollection Matches1 = Regex.Matches(EmailContent, Pattern);
                if (Matches1.Count < 1) {
                    Pattern = "\\bContent-Type:\\s?(?<type>\\w+/\\w+);\\s?\\S+\\s?boundary=(?<flag>\\S+)";
                    Matches1 = Regex.Matches(EmailContent, Pattern);
                }
                if (Matches1.Count < 1) {
                    Pattern = "\\bContent-type:\\s?(?<type>\\w+/\\w+);\\s?\\S+\\s?boundary=(?<flag>\\S+)";
                    Matches1 = Regex.Matches(EmailContent, Pattern);
                }
                if (Matches1.Count < 1) {
                    Pattern = "\\bcontent-type:\\s?(?<type>\\w+/\\w+);\\s+boundary=(?<flag>\\S+)";
                    Matches1 = Regex.Matches(EmailContent, Pattern);
                }
                if (Matches1.Count < 1) {
                    Pattern = "\\bContent-type:\\s?(?<type>\\w+/\\w+);\\s+Boundary=(?<flag>\\S+)";
                    Matches1 = Regex.Matches(EmailContent, Pattern);
                }
                if (Matches1.Count < 1) {
                    Pattern = "\\bContent-Type:\\s?(?<type>\\w+/\\w+);\\s?.+\\s?Boundary=(?<flag>\\S+)";
                    Matches1 = Regex.Matches(EmailContent, Pattern);
                }

                // This second set is always searched, whatever the first found. It covers headers
                // with one parameter between the type and boundary, such as a type="..."
                // parameter.
                Pattern = "\\bContent-Type:\\s?(?<type>\\w+/\\w+);\\s+type=\"\\w+/\\w+\";\\s+boundary=(?<flag>\\S+)";
                MatchCollection Matches2 = Regex.Matches(EmailContent, Pattern);
                if (Matches2.Count < 1) {
                    Pattern = "\\bcontent-type:\\s?(?<type>\\w+/\\w+);\\s+\\S+\\s+boundary=(?<flag>\\S+)";
                    Matches2 = Regex.Matches(EmailContent, Pattern);
                }
  
                if (Matches2.Count < 1) {
                    Pattern = "\\bContent-type:\\s?(?<type>\\w+/\\w+);\\s+\\S+\\s+boundary=(?<flag>\\S+)";
                    Matches2 = Regex.Matches(EmailContent, Pattern);
                }

                if (Matches2.Count < 1) {
                    Pattern = "\\bContent-Type:\\s?(?<type>\\w+/\\w+);\\s+\\S+\\s+Boundary=(?<flag>\\S+)";
                    Matches2 = Regex.Matches(EmailContent, Pattern);
                }

                // Rows from both sets are concatenated, first set first. Column 0 is the content
                // type and column 1 the boundary, with quotes and semicolons stripped. For
                // example, Content-Type: multipart/mixed; boundary="abc" gives the row
                // {"multipart/mixed", "abc"}.
                if (Matches1.Count > 0 || Matches2.Count > 0) {
                    // A header matched by patterns in both sets appears as two rows. Callers scan
                    // all rows and keep the last one of a given type, so duplicates do not change
                    // their choice.
                    string[,] spArr = new string[Matches1.Count + Matches2.Count, 2];
                    int icount = 0;
                    foreach (Match MatchItem in Matches1) {
                        GroupCollection GroupRegex = MatchItem.Groups;
                        string ContentType = GroupRegex["type"].ToString().Replace("\"", "").Replace(";", "");
                        string Flag = GroupRegex["flag"].ToString().Replace("\"", "").Replace(";", "");
                        spArr[icount, 0] = ContentType;
                        spArr[icount, 1] = Flag;
                        icount++;
                    }

                    foreach (Match MatchItem in Matches2) {
                        GroupCollection GroupRegex = MatchItem.Groups;
                        string ContentType = GroupRegex["type"].ToString().Replace("\"", "").Replace(";", "");
                        string Flag = GroupRegex["flag"].ToString().Replace("\"", "").Replace(";", "");
                        spArr[icount, 0] = ContentType;
                        spArr[icount, 1] = Flag;
                        icount++;
                    }
                    return spArr;
                } else {
                    // Null means no boundary header was found. Every caller checks for null before
                    // indexing.
                    return null;
                }
            }
        }

        /// <summary>
        /// 保存邮件附件
        /// </summary>
        /// <param name="path">物理路径</param>
        /// <returns>附件名集合，格式以|分割</returns>
        public string SaveAttachment(string path) {
            // A two-column array has Length equal to twice its row count, hence the division by 2
            // here and in the other callers.
            string[,] spLit = MultipartSplit; string MixedContent = "";
            if (spLit != null && spLit.Length / 2 > 0) {
                int count = spLit.Length / 2;
                if (count > 0) {
                    for (int i = 0; i < count; i++) {
                        // The loop does not break, so with several multipart/mixed rows the last
                        // boundary is used.
                        if (spLit[i, 0].ToLower() == "multipart/mixed") {
                            MixedContent = spLit[i, 1];
                        }
                    }
                }
            }
            if (MixedContent != "") {
                string attachName = "|";
                // Splits the mixed section on "--boundary". The closing "--boundary--" leaves a
                // trailing fragment such as "--", and the text before the first delimiter becomes
                // a leading fragment.
                string MailContent = MultipartContent.Replace("█", "◆")
                    .Replace("--" + MixedContent, "█");
                foreach (string ItemContent in MailContent.Split('█')) {
                    // Skips tiny fragments such as the leading "\r\n" or the "--" left over from
                    // the closing delimiter.
                    if (ItemContent.Length > 5) {
                        string[] TextContent = ItemContent.Replace("\r\n\r\n", "█").Split('█');
                        if (TextContent.Length > 1) {
                            // The part body is everything after the header block plus its
                            // 4-character blank line. Unlike TextContent[1], it keeps any later
                            // blank lines inside the content.
                            string realContent = ItemContent.Substring(TextContent[0].Length + 4);
                            string fileName = "";
                            // Only parts with a quoted filename="..." parameter are saved, so
                            // inline body text parts are skipped. If several match, the last
                            // filename wins.
                            string Pattern = "\\s?filename=\"(?<filename>[^\"]+)\"\\s?";
                            MatchCollection Matches = Regex.Matches(TextContent[0], Pattern, RegexOptions.Singleline);
                            if (Matches.Count > 0) {
                                foreach (Match MatchItem in Matches) {
                                    GroupCollection GroupRegex = MatchItem.Groups;
                                    fileName = GroupRegex["filename"].ToString();
                                }
                                // 保存到附件
                                if (fileName.Trim() != "" && realContent.Trim() != "") {
                                    // IgnoreCase lets the header be spelled in any case. If the
                                    // header is missing, encode is "" and the content is written
                                    // as text bytes.
                                    string encode = Regex.Match(TextContent[0], "Content-Transfer-Encoding:\\s*(?<Encode>\\S+)", RegexOptions.IgnoreCase).Groups["Encode"].ToString().ToLower();
                                    // 分割线前的换行属于分割线,不属于附件
                                    string text = realContent.EndsWith("\r\n") ? realContent.Remove(realContent.Length - 2) : realContent;
                                    // Base64 decodes realContent directly, since
                                    // Convert.FromBase64String skips whitespace. Quoted-printable
                                    // text is decoded with the system default encoding's name and
                                    // re-encoded with Encoding.Default. Other encodings write the
                                    // text's default-encoding bytes.
                                    byte[] bytes = encode == "base64" ? Convert.FromBase64String(realContent) : System.Text.Encoding.Default.GetBytes(
                                        encode == "quoted-printable" ? QPUnEncryCode(text, System.Text.Encoding.Default.WebName) : text);
                                    // The filename may itself be an encoded word, so it is decoded
                                    // first. Path.GetFileName then drops any directory portion, so
                                    // the file is created directly inside path.
                                    string name = System.IO.Path.GetFileName(DecodeTextLine(fileName)[1]);
                                    // An existing file of the same name is deleted first, because
                                    // FileMode.CreateNew throws when the file exists.
                                    if (System.IO.File.Exists(path + "\\" + name)) {
                                        System.IO.File.Delete(path + "\\" + name);
                                    }
                                    System.IO.FileStream fs = new System.IO.FileStream(path + "\\" + name, System.IO.FileMode.CreateNew);
                                    System.IO.BinaryWriter b = new System.IO.BinaryWriter(fs);
                                    b.Write(bytes);
                                    b.Close();
                                    fs.Close();
                                    // The result starts and ends with '|', as in "|a.txt|b.pdf|".
                                    // It stays "|" when the mixed section has no saveable
                                    // attachment.
                                    attachName += name + "|";
                                }
                            }
                        }
                    }
                }
                return attachName;
            } else {
                // An empty string means no multipart/mixed boundary was found at all.
                return "";
            }
        }

        /// <summary>
        /// 保存邮件内嵌图片
        /// </summary>
        /// <param name="path"></param>
        public void SaveInsideImages(string path) {
            // By default the rewritten image links point at the save folder through a file URL.
            SaveInsideImages(path, "file:///" + path);
        }

        /// <summary>
        /// 保存邮件内嵌图片
        /// </summary>
        /// <param name="path"></param>
        public void SaveInsideImages(string path, string path1) {
            // Both bodies are computed before the cid: references are rewritten, and stored in the
            // cache fields. Later BodyHtml and BodyText reads then return the rewritten text
            // instead of reparsing.
            mBodyHtml=BodyHtml;
            mBodyText=BodyText;
            string[,] spLit = MultipartSplit; string MixedContent = "";
            if (spLit != null && spLit.Length / 2 > 0) {
                int count = spLit.Length / 2;
                if (count > 0) {
                    for (int i = 0; i < count; i++) {
                        // Either a mixed or a related boundary is accepted, and the last matching
                        // row wins. Splitting still runs over MultipartContent, which is the mixed
                        // section when one exists.
                        if (spLit[i, 0].ToLower() == "multipart/mixed" || spLit[i, 0].ToLower() == "multipart/related") {
                            MixedContent = spLit[i, 1];
                        }
                    }
                }
            }
            if (MixedContent != "") {                
                string MailContent = MultipartContent.Replace("█", "◆")
                    .Replace("--" + MixedContent, "█");
                foreach (string ItemContent in MailContent.Split('█')) {
                    if (ItemContent.Length > 5) {
                        string[] TextContent = ItemContent.Replace("\r\n\r\n", "█").Split('█');
                        if (TextContent.Length > 1) {
                            // Only the text up to the next blank line is taken as the image data.
                            // The part is assumed to carry its base64 payload as one block.
                            string realContent = TextContent[1];
                            string fileName = "";
                            string contentID = "";
                            // "name=" also matches inside "filename=", so either parameter
                            // supplies the file name.
                            string Pattern = "\\s?name=\"(?<filename>[^\"]+)\"\\s?";
                            MatchCollection Matches = Regex.Matches(TextContent[0], Pattern, RegexOptions.Singleline);
                            Pattern = "\\s?Content-ID:(?<contentID>[^\\r\\n]+)\\s?";
                            MatchCollection Matches1 = Regex.Matches(TextContent[0], Pattern, RegexOptions.Singleline);
                            // A part is treated as an inline image only when it has both a name
                            // and a Content-ID. Attachments without a Content-ID are left to
                            // SaveAttachment.
                            if (Matches.Count > 0 && Matches1.Count > 0) {
                                foreach (Match MatchItem in Matches) {
                                    GroupCollection GroupRegex = MatchItem.Groups;
                                    fileName = GroupRegex["filename"].ToString().Replace("\"", "");
                                }
                                foreach (Match MatchItem in Matches1) {
                                    GroupCollection GroupRegex = MatchItem.Groups;
                                    // Angle brackets and quotes are removed. For example,
                                    // "<img1@x>" becomes "img1@x", matching the "cid:img1@x" form
                                    // used in the body.
                                    contentID = GroupRegex["contentID"].ToString().Trim().Replace("<", "").Replace(">", "").Replace("\"", "");
                                }
                                // 保存
                                if (fileName.Trim() != "" && realContent.Trim() != "") {
                                    // The transfer encoding is not checked, so non-base64 data
                                    // here makes FromBase64String throw.
                                    byte[] bytes = Convert.FromBase64String(realContent);
                                    string name = System.IO.Path.GetFileName(DecodeTextLine(fileName)[1]);
                                    if (System.IO.File.Exists(path + "\\" + name)) {
                                        System.IO.File.Delete(path + "\\" + name);
                                    }
                                    System.IO.FileStream fs = new System.IO.FileStream(path + "\\" + name, System.IO.FileMode.CreateNew);
                                    System.IO.BinaryWriter b = new System.IO.BinaryWriter(fs);
                                    b.Write(bytes);
                                    b.Close();
                                    fs.Close();
                                    //替换路径
                                    string filePath = (path1 + "/" + name).Replace("//", "/").Replace("//","/").Replace("file:/","file:///");
                                    // Only the "cid:" and "CID:" spellings are rewritten, in both
                                    // cached bodies.
                                    mBodyHtml = mBodyHtml.Replace("cid:" + contentID, filePath);
                                    mBodyText = mBodyText.Replace("cid:" + contentID, filePath);
                                    mBodyHtml = mBodyHtml.Replace("CID:" + contentID, filePath);
                                    mBodyText = mBodyText.Replace("CID:" + contentID, filePath);
                                }
                            }
                        }
                    }
                }

            }
        }

        public string BodyHtml {
            get {
                // Text cached by SaveInsideImages takes priority over parsing.
                if (mBodyHtml != null && mBodyHtml.Trim() != "") { return mBodyHtml; }
                string bodyContent = BodyContent;
                string mixedContent = "";
                string RelateContent = "";
                string[,] spLit = MultipartSplit;
                if (spLit != null) {
                    int cc = spLit.Length / 2;
                    if (cc > 0) {
                        for (int i = 0; i < cc; i++) {
                            // The alternative boundary is preferred. The mixed boundary is used
                            // only when no alternative row exists.
                            if (spLit[i, 0].ToLower() == "multipart/alternative") {
                                RelateContent = spLit[i, 1];
                            }
                            if (spLit[i, 0].ToLower() == "multipart/mixed") {
                                mixedContent = spLit[i, 1];
                            }
                        }
                    }

                }
                if (RelateContent != "" || mixedContent != "") {
                    if (RelateContent == "") { RelateContent = mixedContent; }
                    // BodyContent is read again here rather than reusing bodyContent, so the parse
                    // runs twice. Both reads give the same text.
                    string MailContent = BodyContent.Replace("█", "◆")
                        .Replace("--" + RelateContent, "█");
                    foreach (string ItemContent in MailContent.Split('█')) {
                        if (ItemContent.Length > 5) {
                            string[] TextContent = ItemContent.Replace("\r\n\r\n", "█").Split('█');
                            if (TextContent.Length > 1) {
                                string charset = "";
                                string encode = "8bit";
                                // Each part begins right after "--boundary", so its header block
                                // starts with CRLF, which the pattern requires. The header is
                                // lowercased first, so charset comes out lowercase. The greedy
                                // Singleline ".+" takes the last charset= in the block.
                                string Pattern = "\\r\\ncontent-type:\\s?text/html;\\s?.+\\s?charset\\s?=\\s?(?<Charset>\\S+)\\s?";
                                MatchCollection Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                                foreach (Match MatchItem in Matches) {
                                    GroupCollection GroupRegex = MatchItem.Groups;
                                    charset = GroupRegex["Charset"].ToString().Replace("\"", "").Replace(";", "");
                                }
                                Pattern = "\\s?content-transfer-encoding:\\s?(?<Encode>\\S+)\\s?";
                                Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                                foreach (Match MatchItem in Matches) {
                                    GroupCollection GroupRegex = MatchItem.Groups;
                                    encode = GroupRegex["Encode"].ToString().Replace("\"", "").Replace(";", "");
                                }
                                // A part counts only if it is text/html with a charset, and the
                                // first such part wins. For example, Content-Type: text/html;
                                // charset="UTF-8" with base64 gives charset "utf-8" and encode
                                // "base64".
                                if (encode.Trim() != "" && charset.Trim() != "") {
                                    // The body was also split wherever it contained a blank line.
                                    // Rejoining pieces 2 and onward with CRLF CRLF restores it
                                    // whole.
                                    for (int i = 2; i < TextContent.Length; i++) {
                                        TextContent[1] = TextContent[1] + "\r\n\r\n" + TextContent[i];
                                    }
                                    BodyEncoding = charset;
                                    // 8bit, 7bit and any other encoding value all return the text
                                    // undecoded. Only base64 and quoted-printable are converted.
                                    if (encode.Trim() == "base64") {
                                        return Base64DeCode(TextContent[1], charset);
                                    } else if (encode.Trim().ToLower() == "quoted-printable") {
                                        return QPUnEncryCode(TextContent[1], charset);
                                    } else if (encode.Trim() == "8bit") {
                                        return TextContent[1];
                                    } else if (encode.Trim() == "7bit") {
                                        return TextContent[1];
                                    } else {
                                        return TextContent[1];
                                    }
                                }
                            }
                        }
                    }
                    // This marker is returned when no part had an HTML content type with a
                    // charset. Body checks for this exact string.
                    return "无法解析";
                } else {
                    // Single-part message: the body is everything after the first blank line. The
                    // content type is not checked, so BodyHtml and BodyText both return this same
                    // body.
                    string[] TextContent = bodyContent.Replace("█", "◆")
                        .Replace("\r\n\r\n", "█").Split('█');
                    if (TextContent.Length > 1) {
                        // The defaults apply when the headers name no charset or no transfer
                        // encoding. The charset regex matches the first charset= anywhere in the
                        // whole header block.
                        string charset = "utf-8";
                        string encode = "8bit";
                        string Pattern = "\\s?charset\\s?=\\s?(?<Charset>\\S+)\\s?";
                        MatchCollection Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                        foreach (Match MatchItem in Matches) {
                            GroupCollection GroupRegex = MatchItem.Groups;
                            charset = GroupRegex["Charset"].ToString().Replace("\"", "").Replace(";", "");
                        }
                        Pattern = "\\s?content-transfer-encoding:\\s?(?<Encode>\\S+)\\s?";
                        Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                        foreach (Match MatchItem in Matches) {
                            GroupCollection GroupRegex = MatchItem.Groups;
                            encode = GroupRegex["Encode"].ToString().Replace("\"", "").Replace(";", "");
                        }
                        if (encode.Trim() != "" && charset.Trim() != "") {
                            for (int i = 2; i < TextContent.Length; i++) {
                                TextContent[1] = TextContent[1] + "\r\n\r\n" + TextContent[i];
                            }
                            BodyEncoding = charset;
                            if (encode.Trim() == "base64") {
                                return Base64DeCode(TextContent[1], charset);
                            } else if (encode.Trim().ToLower() == "quoted-printable") {
                                return QPUnEncryCode(TextContent[1], charset);
                            } else if (encode.Trim() == "8bit") {
                                return TextContent[1];
                            } else if (encode.Trim() == "7bit") {
                                return TextContent[1];
                            } else {
                                return TextContent[1];
                            }
                        } else {
                            return "无法解析";
                        }

                    } else {
                        return "解析错误";
                    }
                }
            }
        }

        public string BodyText {
            get {
                // Mirrors BodyHtml step for step, but picks the part whose content type is
                // text/plain. It shares BodyEncoding, so whichever body was read last sets that
                // field.
                if (mBodyText != null && mBodyText.Trim() != "") { return mBodyText; }
                string bodyContent = BodyContent;
                string mixedContent = "";
                string RelateContent = "";
                string[,] spLit = MultipartSplit;
                if (spLit != null) {
                    int cc = spLit.Length / 2;
                    if (cc > 0) {
                        for (int i = 0; i < cc; i++) {
                            if (spLit[i, 0].ToLower() == "multipart/alternative") {
                                RelateContent = spLit[i, 1];
                            }
                            if (spLit[i, 0].ToLower() == "multipart/mixed") {
                                mixedContent = spLit[i, 1];
                            }
                        }
                    }

                }
                if (RelateContent != "" || mixedContent != "") {
                    if (RelateContent == "") { RelateContent = mixedContent; }
                    string MailContent = BodyContent.Replace("█", "◆")
                        .Replace("--" + RelateContent, "█");
                    foreach (string ItemContent in MailContent.Split('█')) {
                        if (ItemContent.Length > 5) {
                            string[] TextContent = ItemContent.Replace("\r\n\r\n", "█").Split('█');
                            if (TextContent.Length > 1) {
                                string charset = "";
                                string encode = "8bit";
                                // This pattern has the same shape as the HTML one, so the same
                                // leading-CRLF and lowercase rules apply.
                                string Pattern = "\\r\\ncontent-type:\\s?text/plain;\\s?.+\\s?charset\\s?=\\s?(?<Charset>\\S+)\\s?";
                                MatchCollection Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                                foreach (Match MatchItem in Matches) {
                                    GroupCollection GroupRegex = MatchItem.Groups;
                                    charset = GroupRegex["Charset"].ToString().Replace("\"", "").Replace(";", "");
                                }
                                Pattern = "\\s?content-transfer-encoding:\\s?(?<Encode>\\S+)\\s?";
                                Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                                foreach (Match MatchItem in Matches) {
                                    GroupCollection GroupRegex = MatchItem.Groups;
                                    encode = GroupRegex["Encode"].ToString().Replace("\"", "").Replace(";", "");
                                }
                                if (encode.Trim() != "" && charset.Trim() != "") {
                                    for (int i = 2; i < TextContent.Length; i++) {
                                        TextContent[1] = TextContent[1] + "\r\n\r\n" + TextContent[i];
                                    }
                                    BodyEncoding = charset;
                                    if (encode.Trim() == "base64") {
                                        return Base64DeCode(TextContent[1], charset);
                                    } else if (encode.Trim().ToLower() == "quoted-printable") {
                                        return QPUnEncryCode(TextContent[1], charset);
                                    } else if (encode.Trim() == "8bit") {
                                        return TextContent[1];
                                    } else if (encode.Trim() == "7bit") {
                                        return TextContent[1];
                                    } else {
                                        return TextContent[1];
                                    }
                                }
                            }
                        }
                    }
                    return "无法解析";
                } else {
                    string[] TextContent = bodyContent.Replace("█", "◆")
                        .Replace("\r\n\r\n", "█").Split('█');
                    if (TextContent.Length > 1) {
                        // This branch is identical to the single-part branch of BodyHtml, so both
                        // return the same string for a single-part message.
                        string charset = "utf-8";
                        string encode = "8bit";
                        string Pattern = "\\s?charset\\s?=\\s?(?<Charset>\\S+)\\s?";
                        MatchCollection Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                        foreach (Match MatchItem in Matches) {
                            GroupCollection GroupRegex = MatchItem.Groups;
                            charset = GroupRegex["Charset"].ToString().Replace("\"", "").Replace(";", "");
                        }
                        Pattern = "\\s?content-transfer-encoding:\\s?(?<Encode>\\S+)\\s?";
                        Matches = Regex.Matches(TextContent[0].ToLower(), Pattern, RegexOptions.Singleline);
                        foreach (Match MatchItem in Matches) {
                            GroupCollection GroupRegex = MatchItem.Groups;
                            encode = GroupRegex["Encode"].ToString().Replace("\"", "").Replace(";", "");
                        }
                        if (encode.Trim() != "" && charset.Trim() != "") {
                            for (int i = 2; i < TextContent.Length; i++) {
                                TextContent[1] = TextContent[1] + "\r\n\r\n" + TextContent[i];
                            }
                            BodyEncoding = charset;
                            if (encode.Trim() == "base64") {
                                return Base64DeCode(TextContent[1], charset);
                            } else if (encode.Trim().ToLower() == "quoted-printable") {
                                return QPUnEncryCode(TextContent[1], charset);
                            } else if (encode.Trim() == "8bit") {
                                return TextContent[1];
                            } else if (encode.Trim() == "7bit") {
                                return TextContent[1];
                            } else {
                                return TextContent[1];
                            }
                        } else {
                            return "无法解析";
                        }

                    } else {
                        return "解析错误";
                    }
                }
            }
        }

        public string Body {
            get {
                // HTML is preferred. Plain text is used when the HTML is blank or one of the two
                // error markers, and BodyText may itself return a marker.
                string bt = BodyHtml.Trim();
                if (bt == "" || bt == "无法解析" || bt == "解析错误") {
                    bt = BodyText;
                }
                return bt;
            }
        }

        public string MultipartContent {
            get {
                // Returns the multipart/mixed section, re-wrapped in its delimiters. It falls back
                // to the whole EmailContent when there is no boundary header, no mixed row
                // matches, or the section pattern finds nothing.
                string[,] spLit = MultipartSplit;
                if (spLit != null) {
 
                    string MixedContent = "";
                    int cc = spLit.Length / 2;
                    if (cc > 0) {
                        for (int i = 0; i < cc; i++) {
                            if (spLit[i, 0].ToLower() == "multipart/mixed") {
                                MixedContent = spLit[i, 1];
                            }
                        }
                    } else {
                        return "";
                    }
                    // Regex.Escape makes boundary characters such as '+', '.' or '=' match
                    // literally. The greedy Singleline capture runs to the last closing
                    // "--boundary--". The opening delimiter must be preceded by a CRLF.
                    string Pattern = "\\r\\n--" + Regex.Escape(MixedContent) + "\r\n(?<mcontent>.+)\r\n--" + Regex.Escape(MixedContent) + "--";
                    MatchCollection Matches2 = Regex.Matches(EmailContent, Pattern, RegexOptions.Singleline);
                    if (Matches2.Count > 0) {
                        foreach (Match MatchItem in Matches2) {
                            GroupCollection GroupRegex = MatchItem.Groups;
                            // Re-adding the delimiters lets callers split on "--boundary". For
                            // boundary "b1" the result is "\r\n--b1\r\n" plus the content plus
                            // "\r\n--b1--".
                            return "\r\n--" + MixedContent + "\r\n"
                                + GroupRegex["mcontent"].ToString()
                                + "\r\n--" + MixedContent + "--";
                        }
                        return EmailContent;
                    } else
                        return EmailContent;
                } else {
                    return EmailContent;
                }
            }
        }


        public string BodyContent {
            get {
                // Narrows MultipartContent further to the multipart/alternative section, using the
                // last alternative row. When none exists, the pattern is built with an empty
                // boundary, and unless that matches, MultipartContent1 is returned unchanged.
                string MultipartContent1 = MultipartContent;
                string[,] spLit = MultipartSplit;
                string RelateContent = "";
                if (spLit != null) {
                    int cc = spLit.Length / 2;
                    if (cc > 0) {
                        for (int i = 0; i < cc; i++) {
                            if (spLit[i, 0].ToLower() == "multipart/alternative") {
                                RelateContent = spLit[i, 1];
                            }
                        }
                    } else {
                        return MultipartContent1;
                    }
                }
                // The same delimiter pattern as MultipartContent is used, applied this time to the
                // already-narrowed mixed section.
                string Pattern = "\\r\\n--" + Regex.Escape(RelateContent) + "\r\n(?<mcontent>.+)\r\n--" + Regex.Escape(RelateContent) + "--";
                MatchCollection Matches2 = Regex.Matches(MultipartContent1, Pattern, RegexOptions.Singleline);
                if (Matches2.Count > 0) {
                    foreach (Match MatchItem in Matches2) {
                        GroupCollection GroupRegex = MatchItem.Groups;
                        return "\r\n--" + RelateContent + "\r\n"
                            + GroupRegex["mcontent"].ToString()
                            + "\r\n--" + RelateContent + "--";
                    }
                    return MultipartContent1;
                } else
                    return MultipartContent1;
            }
        }

        /// <summary>
        /// 不解析的二进制转字符串
        /// </summary>
        /// <param name="source">二进制字符串</param>
        /// <param name="encodeing">编码</param>
        /// <returns>解析后的字符串</returns>
        private string QPUnEncryCode(string source, string encodeing) {
            if (encodeing.ToUpper() == "GBK") {
                encodeing = "GB18030";
            }

            // "=\r\n" is a soft line break, so removing it first rejoins wrapped lines before
            // escapes are read.
            source = source.Replace("=\r\n", "");
            int iLen = source.Length;
            string buff = string.Empty;


            int n = 0;
            try {
                while (n < iLen) {
                    string s = source.Substring(n, 1);
                    if (s == "=") {
                        // An escape below 127 is appended directly as a character. For example,
                        // "A=3DB" becomes "A=B".
                        int v = Convert.ToInt32(source.Substring(n + 1, 2), 16);
                        if (v < 127) {
                            buff += (char)v;
                            n += 3;
                        } else {
                            // 一个字符的全部编码字节(如 UTF-8 汉字的三个字节)一起解码
                            System.Collections.Generic.List<byte> b = new System.Collections.Generic.List<byte>();
                            // Higher bytes are collected together with every directly following
                            // escape, including ones below 127, until a non-'=' character appears.
                            // The run is decoded with the charset in one call, so multi-byte
                            // characters are not split.
                            while (n < iLen && source.Substring(n, 1) == "=") {
                                b.Add(Convert.ToByte(source.Substring(n + 1, 2), 16));
                                n += 3;
                            }
                            buff = buff + System.Text.Encoding.GetEncoding(encodeing).GetString(b.ToArray());
                        }
                    } else {
                        buff += s;
                        n++;
                    }
                }
            } catch (Exception) {
                // Any failure, such as a truncated escape like a trailing "=" or bad hex, returns
                // the whole input undecoded. A charset that GetEncoding cannot resolve fails the
                // same way. The returned text still has soft breaks removed.
                buff = source;
            }

            return buff;

        }

        /// <summary>
        /// base64解码转换
        /// </summary>
        /// <param name="source">需解码的字符串</param>
        /// <param name="encodeing">编码</param>
        /// <returns>解析后的字符串</returns>
        private string Base64DeCode(string source, string encodeing) {
            //---记录转换后的值
            string buff = "";

            // Mapped the same way as in DecodeTextLine, for charsets taken from body headers.
            if (encodeing.ToUpper() == "GBK") {
                encodeing = "GB18030";
            }

            //---获得非unicode的编码值
            System.Text.Encoding enc = null;
            try {
                enc = System.Text.Encoding.GetEncoding(encodeing);
            } catch (Exception) {
                // A charset name that GetEncoding cannot resolve falls back to UTF-16
                // (Encoding.Unicode) rather than failing.
                enc = System.Text.Encoding.Unicode;
            }

            try {
                // Convert.FromBase64String skips whitespace, so line-wrapped base64 from a mail
                // body decodes directly.
                buff = enc.GetString(System.Convert.FromBase64String(source));
            } catch (Exception) {
                // Input that is not valid base64 is returned as it was given.
                buff = source;
            }

            return buff;

        }
    }
}
