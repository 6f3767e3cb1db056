/*
 * Finds plugin assemblies in a folder, loads each one, and creates every type that derives
 * directly from PluginBase. Each plugin is initialized with the shared static Context and
 * registered only when enabled. Context should be set before loading, because each plugin gets
 * whatever value Context holds at load time. LoadPlugins returns the caller's enabled map extended
 * with newly seen files marked disabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace Edapi.Pluging
{
    public class PluginProcessor
    {
        private static PluginProcessor _instance;
        private static PluginContext _context;
        private List<PluginBase> _plugins;

        protected PluginProcessor()
        {
            Plugins = new List<PluginBase>();
        }

        public static PluginProcessor Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PluginProcessor();
                }
                return _instance;
            }
        }

        public static PluginContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }


        public List<PluginBase> Plugins
        {
            get
            {
                return _plugins;
            }
            set
            {
                _plugins = value;
            }
        }

        public void LoadAssembly(string assemblyPath, bool enableMe)
        {
            try
            {
                Assembly a = Assembly.LoadFrom(assemblyPath);

                foreach (Type t in a.GetTypes())
                {
                    // Only direct subclasses qualify, so a type deriving from another PluginBase
                    // subclass is skipped.
                    if (t.BaseType == typeof(PluginBase))
                    {
                        // A type needs a public parameterless constructor. Without one, c is null,
                        // the Invoke below throws, and the catch stops loading that assembly's
                        // remaining types.
                        ConstructorInfo c = t.GetConstructor(new Type[0]);
                        PluginBase p = (PluginBase)c.Invoke(new object[0]);
                        if (p != null)
                        {
                            p.Initialize(PluginProcessor.Context);
                            // Disabled plugins are still initialized and kept in Plugins but are
                            // never registered.
                            p.Enabled = enableMe;
                            if (enableMe)
                            {
                                p.Register();
                                System.Diagnostics.Trace.WriteLine(
                                    "'" + p.Name + " " + p.Version + "' plugged in!");
                            }
                            else
                            {
                                System.Diagnostics.Trace.WriteLine(
                                    "'" + p.Name + " " + p.Version + "' not enabled!");
                            }
                            Plugins.Add(p);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in GetTypes, a constructor, Initialize or Register is only traced,
                // and plugins added before the failure stay in the list.
                System.Diagnostics.Trace.WriteLine(
                    "Error loading plugin assembly '" + assemblyPath + "' : " + e);
            }
        }

        public Dictionary<string, bool> LoadPlugins(string folder, Dictionary<string, bool> enabledPlugins)
        {
            // Working on a copy leaves the caller's dictionary unchanged, so new entries appear
            // only in the returned one.
            Dictionary<string, bool> found = new Dictionary<string, bool>(enabledPlugins);
            if (Directory.Exists(folder))
            {
                // Both .rsdplug and .dll files are scanned, and they are keyed by bare file name,
                // so a stored entry matches a file only by name and extension.
                List<FileInfo> files = new List<FileInfo>(new DirectoryInfo(folder).GetFiles("*.rsdplug"));
                files.AddRange(new DirectoryInfo(folder).GetFiles("*.dll"));
                foreach (FileInfo file in files)
                {
                    if (enabledPlugins.ContainsKey(file.Name))
                    {
                        LoadAssembly(file.FullName, enabledPlugins[file.Name]);
                    }
                    else
                    {
                        // A file not yet known defaults to disabled, so new plugins must be
                        // enabled explicitly on a later run.
                        found.Add(file.Name, false);
                        LoadAssembly(file.FullName, false);
                    }
                }
            }
            return found;
        }

    }
}
