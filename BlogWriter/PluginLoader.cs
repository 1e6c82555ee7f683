/*
 * Finds plugin assemblies in the Plugins folder under the startup path, creates every public
 * concrete class that implements IPlugin, starts each one, and keeps it in the list that other
 * forms read through Plugins. The loader is a single instance created on first use. StartPlugins
 * sets App.Host before loading any assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BlogWriter.Interface;

namespace BlogWriter
{
    /// <summary>
    /// 插件加载器
    /// </summary>
    public class PluginLoader
    {
        private static PluginLoader mPluginLoader = null;
        private List<IPlugin> mPlugins = new List<IPlugin>();

        private PluginLoader()
        {
        }

        /// <summary>
        /// 获取唯一实例
        /// </summary>
        public static PluginLoader Get()
        {
            // Created on first use and never replaced, because there is no disposed state to
            // check.
            if (mPluginLoader == null)
            {
                mPluginLoader = new PluginLoader();
            }
            return mPluginLoader;
        }

        /// <summary>
        /// 已加载的插件
        /// </summary>
        public List<IPlugin> Plugins
        {
            get { return mPlugins; }
        }

        /// <summary>
        /// 加载 Plugins 目录中的每个程序集,创建其中公开的 IPlugin 类并启动
        /// </summary>
        public void StartPlugins()
        {
            // 插件在 Start() 中通过 App.Host 访问主窗体,须先设置
            App.Host = MainForm.Get();
            string plugindir = Path.Combine(Application.StartupPath, "Plugins");
            if (!Directory.Exists(plugindir))
            {
                // Without the folder no plugins are loaded and the list stays empty.
                return;
            }
            string[] files = Directory.GetFiles(plugindir, "*.dll");
            // Paths are sorted so plugins start in name order, whatever order the file system
            // lists them in.
            Array.Sort(files);
            foreach (string file in files)
            {
                foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                {
                    if (type.IsClass && !type.IsAbstract && typeof(IPlugin).IsAssignableFrom(type))
                    {
                        IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                        // A plugin is listed only after Start returns; if Start throws, the
                        // exception ends the loading of all remaining types and files.
                        plugin.Start();
                        mPlugins.Add(plugin);
                    }
                }
            }
        }
    }
}
