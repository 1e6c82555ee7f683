/*
 * Tracks top-level menu items by name in a dictionary and mirrors additions and removals into the
 * host's function menu, reached through App.Host. Top-level items go through AddMenuItem,
 * GetMenuItem and RemoveMenuItem, which share that dictionary. Sub-items are handled directly in a
 * parent item's DropDownItems, found by their Name property, and are not recorded. App.Host must
 * be assigned before top-level items are added or removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BlogWriter.Interface.Service
{
    public class FunctionMenuService
    {
        /// <summary>
        /// Keys are whatever name the caller passes to AddMenuItem, not necessarily the item's own
        /// Name property, and top-level lookups go only through this map.
        /// </summary>
        private Dictionary<string, ToolStripMenuItem> menuItems = new Dictionary<string, ToolStripMenuItem>();//key为菜单的Name属性.value为菜单项
        public FunctionMenuService()
        { }

        /// <summary>
        /// 增加菜单项
        /// </summary>
        /// <param name="menuItemName">菜单项的Name属性</param>
        /// <param name="menuItem">菜单项</param>
        public void AddMenuItem(string menuItemName, ToolStripMenuItem menuItem)
        {
            // A repeated name is refused with a message box, and the first item stays registered
            // and in the menu; a null name throws from ContainsKey.
            if (menuItems.ContainsKey(menuItemName))
            {
                MessageBox.Show("The tool strip name has existed!");
                return;
            }

            menuItems[menuItemName] = menuItem;
            // Reads App.Host, so the host must be set before this runs; if the function menu is
            // null, the item is still recorded but not added to any menu.
            ToolStripMenuItem app_menu = App.Host.FunctionMenu;
            if (app_menu != null && !app_menu.DropDownItems.Contains(menuItem))
            {
                app_menu.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>
        /// 增加子菜单项
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="dropDownMenuItem"></param>
        public void AddSubMenuItem(ToolStripMenuItem menuItem, ToolStripMenuItem dropDownMenuItem)
        {
            // Sub-items are not recorded in the dictionary, so GetMenuItem cannot find them.
            menuItem.DropDownItems.Add(dropDownMenuItem);
        }
        
        /// <summary>
        /// 获取菜单项
        /// </summary>
        /// <param name="menuItemName">菜单项Name属性</param>
        /// <returns>与接口传入的Name属性所匹配的菜单项</returns>
        public ToolStripMenuItem GetMenuItem(string menuItemName)
        {
            ToolStripMenuItem menuItem = null;
            if (menuItems.ContainsKey(menuItemName))
            {
                menuItem = menuItems[menuItemName];
            }
            return menuItem;
        }
        
        /// <summary>
        /// 删除菜单项
        /// </summary>
        /// <param name="menuItemName">菜单项Name属性</param>
        public void RemoveMenuItem(string menuItemName)
        {
            ToolStripMenuItem menuItem = GetMenuItem(menuItemName);
            if (menuItem != null)
            {
                ToolStripMenuItem app_menu = App.Host.FunctionMenu;
                if (app_menu != null &&app_menu.DropDownItems.Contains(menuItem))
                {
                    app_menu.DropDownItems.Remove(menuItem);
                } 
            }
            // Runs even when nothing was found; removing a missing key from a Dictionary does
            // nothing.
            menuItems.Remove(menuItemName);
        }


        /// <summary>
        /// 获取子菜单项
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="subMenuItemName"></param>
        /// <returns></returns>
        public ToolStripMenuItem GetSubMenuItem(ToolStripMenuItem menuItem, string subMenuItemName)
        {
            ToolStripMenuItem subMenu = null;
            // Matches by the item's Name property and stops at the first match; if that item is
            // not a ToolStripMenuItem, the cast gives null and the method returns null even when a
            // later item would match.
            foreach (ToolStripItem item in menuItem.DropDownItems)
            {
              if (item.Name == subMenuItemName)
           {
                   subMenu = item as ToolStripMenuItem;
                   break;
               }
           }
            
            return subMenu;
        }


        /// <summary>
        /// 删除子菜单项
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="subMenuItemName"></param>
        public void RemoveSubMenuItem(ToolStripMenuItem menuItem, string subMenuItemName)
        {
            ToolStripMenuItem subMenu = GetSubMenuItem(menuItem, subMenuItemName);
            if (subMenu != null)
            {

                menuItem.DropDownItems.Remove(subMenu);
                        
            }
            // Forgets a top-level entry of the same name only when it is the item just removed;
            // another top-level entry stays in the host menu and stays known.
            if (subMenu != null && GetMenuItem(subMenuItemName) == subMenu) menuItems.Remove(subMenuItemName);

        }




        
       
    }    
}
