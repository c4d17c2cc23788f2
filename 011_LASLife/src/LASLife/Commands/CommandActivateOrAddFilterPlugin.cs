/*
 * Puts a filter plugin into the plugin array held by the viewer's subject node, then calls
 * SubjectManager.Update. DoCommand looks for an entry with the same filter instance or a filter of
 * the same type. It updates that entry in place or appends the plugin, then writes the array back.
 * A null plugin changes nothing and DoCommand returns false.
 */
using System.Collections;
using System.Linq;

using VelmeTro.GUI;
using ImageProcessing;
using LASLife.Viewer;
using ResLibrary;
using SoftwarePatterns;

namespace LASLife.Commands
{
    public class CommandActivateOrAddFilterPlugin : Command
    {
        private FilterPlugin m_Plugin;

        public CommandActivateOrAddFilterPlugin(FilterPlugin plugin)
        {
            m_Plugin = plugin;
        }

        protected override bool DoCommand()
        {
            if (m_Plugin != null)
            {
                FilterPlugin[] currentPlugins =
                    (FilterPlugin[])ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Get();

                int pos = 0;
                bool hasFound = false;
                // Stops at the first plugin with the same filter instance or filter type; pos then
                // holds that index.
                for (int i = 0; i < currentPlugins.Length && !hasFound; ++i)
                {
                    hasFound = m_Plugin.Filter == currentPlugins[i].Filter;
                    // On a type match, the existing entry keeps its position and takes the new
                    // filter object, so a second filter of that type replaces the first instead of
                    // being added.
                    if (!hasFound && currentPlugins[i].Filter.GetType() == m_Plugin.Filter.GetType())
                    {
                        currentPlugins[i].Filter = m_Plugin.Filter;
                        hasFound = true;
                    }
                    pos = i;
                }

                if (hasFound)
                {
                    // On a match only the active flag is copied; otherwise the plugin is
                    // appended as a new entry.
                    currentPlugins[pos].bActive = m_Plugin.bActive;
                    ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Set(currentPlugins);
                }
                else
                {
                    // An ArrayList grows the array by one, and ToArray with typeof(FilterPlugin)
                    // gives back the FilterPlugin[] type that the cast on Get expects. An empty
                    // current array ends here with one element.
                    ArrayList list = new System.Collections.ArrayList(currentPlugins);
                    list.Add(m_Plugin);
                    ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Set(list.ToArray(typeof(FilterPlugin)));
                }

                SubjectManager.Update();

                return true;
            }
            return false;
        }
    }
}
