// Stand-in for the DevExpress UI library (skins), written from the project's calls; looks do nothing here.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }
    }
}
