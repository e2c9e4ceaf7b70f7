/*
 * Header cell model for row headers: each renderer it creates is a CustomRowHeaderGridCellRenderer
 * bound to the given control, and the protected constructor supports serialization.
 */
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing.Imaging;
using Syncfusion.Windows.Forms.Grid;

namespace Siemens.EVDAVIO.Controls
{
	/// <exclude />
	public class CustomRowHeaderGridCell : GridHeaderCellModel
	{
		protected CustomRowHeaderGridCell(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal CustomRowHeaderGridCell(GridModel grid) : base(grid) { }
		
		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new CustomRowHeaderGridCellRenderer(control, this);
		}
	}
}
