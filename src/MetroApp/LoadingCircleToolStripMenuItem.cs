/*
 * Lets a LoadingCircle spinner be placed on menus, toolbars and status strips, including from the
 * designer. The constructor creates the hosted control, and its size and designer-serialized
 * properties are reached through LoadingCircleControl.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
 

namespace MetroApp
{
    [
    ToolStripItemDesignerAvailability(
        ToolStripItemDesignerAvailability.All)
    ]
    public class LoadingCircleToolStripMenuItem : ToolStripControlHost
    {
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Content)
        ]
        public LoadingCircle LoadingCircleControl
        {
            get { return Control as LoadingCircle; }
        }

        public LoadingCircleToolStripMenuItem()
            : base(new LoadingCircle())
        { }

        /// <summary>
        /// Sizing is left to the spinner, so the strip lays it out at whatever size LoadingCircle
        /// asks for.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            return LoadingCircleControl.GetPreferredSize(constrainingSize);
        }

        protected override void OnSubscribeControlEvents(Control control)
        {
            base.OnSubscribeControlEvents(control);
        }

        protected override void OnUnsubscribeControlEvents(Control control)
        {
            base.OnUnsubscribeControlEvents(control);
        }
    }

}
