/*
 * Renders a client-side alert box as a composite web control. CreateChildControls puts three
 * things into one Literal: a script include for Alert.js under ClientResourcesPath, the hidden box
 * markup, and any pending show script. Render then wraps that Literal in a div. Show stores a
 * delayed script and marks the children stale so they are rebuilt with it, while
 * GetClientShowScript only returns a statement and changes no state. AlertDesigner supplies fixed
 * design-time HTML.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.Design;
using System.Drawing;
using System.Drawing.Design;

namespace Aldelin.Web.UI.Controls
{
    /// <summary>
    /// Alert WEB 控件
    /// </summary>
    [
    ToolboxData("<{0}:Alert runat=server></{0}:Alert>"),
    DefaultProperty("Text"),
    Designer(typeof(AlertDesigner)),
    ToolboxBitmap(typeof(Alert))
    ]
    public class Alert : System.Web.UI.WebControls.CompositeControl
    {
        /// <summary>
        /// The only child control; Render writes it directly without calling the base Render, so
        /// anything else added to Controls is not output.
        /// </summary>
        private Literal ClientContent;
        /// <summary>
        /// Set by Show; null until then, which concatenates as nothing. The text is encoded twice
        /// because it sits in a single-quoted argument inside the double-quoted code string given
        /// to setTimeout: O'Neil becomes O\'Neil, then O\\\'Neil, which the outer string turns back
        /// to O\'Neil and the inner literal to O'Neil.
        /// </summary>
        private string DoneAlertScript;

        public Alert()
        {
        }

        private void Alert_PreRender(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 客户端文件目录
        /// </summary>
        [
        Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Localizable(true)
        ]
        public String ClientResourcesPath
        {
            get
            {
                string path = (string)this.ViewState["ClientResourcesPath"];
                // Kept in ViewState so it survives postbacks. Unset gives an empty string, making
                // the script source the root-relative /aldelin/Alert/js/Alert.js, while "/res"
                // gives /res/aldelin/Alert/js/Alert.js.
                if (path != null) return path;
                return "";
            }
            set
            {
                this.ViewState["ClientResourcesPath"] = value;
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="AlertText"></param>
        public void Show(string AlertText)
        {
            // 文本在两层字符串中(setTimeout 的代码串与其中的参数串),所以转义两次
            DoneAlertScript = "<script type='text/javascript'> setTimeout(\"DoneAlert.Show('DoneAlertBox','" + HttpUtility.JavaScriptStringEncode(HttpUtility.JavaScriptStringEncode(AlertText)) + "',1500,'show')\",500);</script>";
            // 子控件已创建时,在 PreRender 中按新的脚本重建
            ChildControlsCreated = false;
        }

        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="AlertText"></param>
        public string GetClientShowScript(string AlertText)
        {
            // Encoded once because the returned statement goes straight into the caller's script,
            // so there is only one string layer; no setTimeout delay is added.
            return " DoneAlert.Show('DoneAlertBox','" + HttpUtility.JavaScriptStringEncode(AlertText) + "',9999999,'show');";
        }

        protected override void RecreateChildControls()
        {
            // Rebuilds only when ChildControlsCreated is already false, as Show leaves it;
            // otherwise nothing changes.
            EnsureChildControls();
        }
        protected override void CreateChildControls()
        {
            // Cleared first so a rebuild replaces the Literal instead of adding a second one.
            Controls.Clear();
            ClientContent = new Literal();
            ClientContent.Text = "<!--一个自定义提示框--><script src=\"" + ClientResourcesPath + "/aldelin/Alert/js/Alert.js\" type=\"text/javascript\"></script>" +
                "<div style=\"DISPLAY:none\"><asp:Literal ID=\"mScript\" runat=\"server\"></asp:Literal></div>" +
                "<div id='DoneAlertBox' style='BORDER-RIGHT:#999999 1px solid; PADDING-RIGHT:2px; BORDER-TOP:#999999 1px solid; PADDING-LEFT:2px; VISIBILITY:hidden; PADDING-BOTTOM:2px; BORDER-LEFT:#999999 1px solid; PADDING-TOP:2px; BORDER-BOTTOM:#999999 1px solid; POSITION:absolute; BACKGROUND-COLOR:#dddddd'>" +
                "\t<div id=\"DoneAlertBoxText\" style=\"PADDING-RIGHT:20px; PADDING-LEFT:20px; FONT-WEIGHT:bold; FONT-SIZE:14px; PADDING-BOTTOM:20px; WIDTH:200px; PADDING-TOP:20px; BACKGROUND-COLOR:#fff; TEXT-ALIGN:center\"></div>" +
                "</div>" +
                DoneAlertScript + "<!--/一个自定义提示框-->";
            Controls.Add(ClientContent);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            ClientContent.RenderControl(writer);
            writer.RenderEndTag();
        }

    }

    public class AlertDesigner : ControlDesigner
    {
        public override string GetDesignTimeHtml()
        {
            // The designer shows this fixed block instead of the control's real markup.
            return "<div style='background-color:#333355;border:solid 5px gray;height:50px;width:220px;color:#ffffff;padding:5px;'>F_Alert v1.0<br>Email:contact@mail.example</div>";
        }
    }

}
