/*
 * The contract each plugin implements: descriptive info in a PlugBaseInfo struct and a Start entry
 * point.
 */
using System;
using System.Drawing;

namespace BlogWriter.Interface
{
   public interface IPlugin
    {
       /// <summary>
       /// 获得插件的基本信息
       /// </summary>
       PlugBaseInfo BaseInfo
       {
           get;
       }
       /// <summary>
       /// 开始调用插件
       /// </summary>
       void Start();
    }

   /// <summary>
   /// Groups a plugin's name, type, icon and readme text.
   /// </summary>
   public struct PlugBaseInfo
   {
       public string Name;
       public string Type;
       public Image Ico;
       public String Readme;
   }
}
