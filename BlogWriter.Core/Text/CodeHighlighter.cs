using System;
using System.Text.RegularExpressions;

namespace BlogWriter.Core.Text
{
    /// <summary>
    /// 代码突出显示类
    /// </summary>
    public class CodeHighlighter
    {
        /// <summary>
        /// 常用关键字
        /// </summary>
        public string mKeyWords;

        /// <summary>
        /// 字符串
        /// </summary>
        public string[,] mAllString;

        /// <summary>
        ///  注释一
        /// </summary>
        public string[,] mAllAnnotation1;

        /// <summary>
        ///  注释二
        /// </summary>
        public string[,] mAllAnnotation2;

        /// <summary>
        /// CSS样式定义
        /// </summary>
        private string mCodeAreaStyle = "border:solid 1px #ddd;background-color:#ffd;padding:10px;margin:10px;";
        private string mKeyWordsStyle = "color:blue;";
        private string mStringStyle = "color:brown;";
        private string mAnnotationStyle = "color:green;";

        /// <summary>
        /// 构造函数
        /// </summary>
        public CodeHighlighter()
        {
            mKeyWords = "assembly,bool,partial,null,get,set,value,this,else,if,for,do,goto,public,private,using,string,int,float,double,while,protected,namespace,class,true,false,as,ref,out,in,foreach,switch,try,catch,static,void,long,decimal,new,return,object";
        }




        #region 公共方法 



        /// <param name="srccode">含有代码的字符串</param>
        public string Convert(string srccode)
        {
            // Quoted strings are swapped for placeholders first, so keywords and comment markers
            // inside them are left alone. They are restored last, after both comment kinds, in
            // reverse order of removal.
            string str = ClearString(srccode);
            str = HighlightKeyWord(ClearAnnotation2(ClearAnnotation1(str)));
            return " <p style='" + mCodeAreaStyle + "'>" + ReSetString(ReSetAnnotation2(ReSetAnnotation1(str))) + "<p style='clear:both;font-size:0px;line-height:0px;height:0px;'></p></p>";
        }



        #endregion

        #region 私有方法

        /// <summary>
        /// 高亮关键字
        /// </summary>
        private string HighlightKeyWord(string str)
        {
            string str2 = str;
            // Only whole words are keywords, so a keyword inside another word is left alone.
            string reg = @"\b(?<script>" + mKeyWords.Replace(",", "|") + ")\\b";
            // Each space becomes two &nbsp; and each tab four. The spans are added after this
            // escaping, so the spaces in their markup stay spaces.
            str2 = str2.Replace("\n", "<Br/>").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;").Replace(" ", "&nbsp;&nbsp;");
            // One pass wraps each keyword once, however often it occurs.
            str2 = Regex.Replace(str2, reg, "<span style='" + mKeyWordsStyle + "'>${script}</span>", RegexOptions.Multiline);

            return str2;
        }


        /// <summary>
        /// 清除字符串
        /// </summary>
        private string ClearString(string str)
        {
            // < and > are escaped before any span tags are added, so the only markup in the output
            // is the markup added here. Escaped quotes (\") become ㊣~㊣ so they do not close a string
            // match, and ReSetString turns them back into \".
            str = str.Replace("<", "&lt;").Replace(">", "&gt;").Replace("\\\"", "㊣~㊣").Replace("\r\n\r\n", "\r\n").Replace("\r\n\r\n\r\n", "\r\n");
            string str2 = str;
            string regstr = @"""(?<script>.*?)""";
            MatchCollection matches = Regex.Matches(str, regstr, RegexOptions.Multiline);
            int matchnum = matches.Count;
            mAllString = new string[matchnum, 2];
            int matchindex = 0;
            foreach (Match match in matches)
            {
                GroupCollection groups = match.Groups;
                string script = groups["script"].ToString();
                // Placeholders look like ㊣㊣㊣0㊣㊣㊣, ㊣㊣㊣1㊣㊣㊣ and so on, with index i stored beside
                // the original quoted text.
                mAllString[matchindex, 0] = "㊣㊣㊣" + matchindex + "㊣㊣㊣";
                mAllString[matchindex, 1] = "\"" + script + "\"";
                str2 = str2.Replace(mAllString[matchindex, 1], mAllString[matchindex, 0]);
                matchindex++;
            }
            return str2;
        }

        /// <summary>
        /// 恢复字符串
        /// </summary>
        private string ReSetString(string str)
        {
            string str2 = str;
            // A [n,2] array has Length 2n, so halving it gives n, the number of stored pairs.
            int length = mAllString.Length / 2;
            for (int i = 0; i < length; i++)
            {
                str2 = str2.Replace(mAllString[i, 0], "<span style='" + mStringStyle + "'>" + mAllString[i, 1] + "</span>");
            }
            str2 = str2.Replace("㊣~㊣", "\\\"");
            return str2;
        }

        /// <summary>
        /// 清除注释1
        /// </summary>
        private string ClearAnnotation1(string str)
        {
            string str2 = str + "\r\n";
            // A match may start with // or #; the stored text keeps the marker it started with.
            string regstr = @"(//|#)(?<script>.+?)(\n|$)";
            // The pattern runs on str, without the appended line break, while replacements are
            // made in str2.
            MatchCollection matches = Regex.Matches(str, regstr, RegexOptions.Multiline);
            int matchnum = matches.Count;
            mAllAnnotation1 = new string[matchnum, 2];
            int matchindex = 0;
            foreach (Match match in matches)
            {
                GroupCollection groups = match.Groups;
                string script = groups["script"].ToString();
                // The ¤¤¤1 and ¤¤¤2 tags keep placeholders of the two comment kinds apart when
                // they share an index.
                mAllAnnotation1[matchindex, 0] = "¤¤¤1" + matchindex + "¤¤¤1";
                mAllAnnotation1[matchindex, 1] = match.Groups[1].Value + script;
                str2 = str2.Replace(mAllAnnotation1[matchindex, 1], mAllAnnotation1[matchindex, 0]);
                matchindex++;
            }
            return str2;
        }

        /// <summary>
        /// 恢复注释1
        /// </summary>
        private string ReSetAnnotation1(string str)
        {
            string str2 = str;
            int length = mAllAnnotation1.Length / 2;
            for (int i = 0; i < length; i++)
            {
                str2 = str2.Replace(mAllAnnotation1[i, 0], "<span style='" + mAnnotationStyle + "'>" + mAllAnnotation1[i, 1] + "</span>");
            }
            return str2;
        }

        /// <summary>
        /// 清除注释2
        /// </summary>
        private string ClearAnnotation2(string str)
        {
            string str2 = str;
            // A comment may span lines, and ends at the first */ after its start.
            string reg = @"(/\*)(?<script>[\s\S]*?)(\*/)";
            MatchCollection matches = Regex.Matches(str, reg, RegexOptions.Multiline);
            int matchnum = matches.Count;
            mAllAnnotation2 = new string[matchnum, 2];
            int matchindex = 0;
            foreach (Match match in matches)
            {
                GroupCollection groups = match.Groups;
                string script = groups["script"].ToString();
                mAllAnnotation2[matchindex, 0] = "¤¤¤2" + matchindex + "¤¤¤2";
                mAllAnnotation2[matchindex, 1] = "/*" + script + "*/";
                str2 = str2.Replace(mAllAnnotation2[matchindex, 1], mAllAnnotation2[matchindex, 0]);
                matchindex++;
            }
            return str2;
        }

        /// <summary>
        /// 恢复注释2
        /// </summary>
        private string ReSetAnnotation2(string str)
        {
            string str2 = str;
            int length = mAllAnnotation2.Length / 2;
            for (int i = 0; i < length; i++)
            {
                str2 = str2.Replace(mAllAnnotation2[i, 0], "<span  style='" + mAnnotationStyle + "'>" + mAllAnnotation2[i, 1].Replace("\n", "<Br/>") + "</span>");
            }
            return str2;
        }

        #endregion



        #region 属性

        public string CodeAreaStyle
        {
            get { return mCodeAreaStyle; }
            set { mCodeAreaStyle = value; }
        }
        public string KeyWordsStyle
        {
            get { return mKeyWordsStyle; }
            set { mKeyWordsStyle = value; }
        }

        public string StringStyle
        {
            get { return mStringStyle; }
            set { mStringStyle = value; }
        }
        public string AnnotationStyle
        {
            get { return mAnnotationStyle; }
            set { mAnnotationStyle = value; }
        }
        public string KeyWords
        {
            get { return mKeyWords; }
            set { mKeyWords = value; }
        }
        #endregion

    }
}
