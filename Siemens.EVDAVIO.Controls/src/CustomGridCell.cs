/*
 * Header cell model whose CreateRenderer returns a new CustomGridCellRenderer, so cells using it
 * get that renderer's bitmap drawing and double-click handling.
 */
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing.Imaging;
using Syncfusion.Windows.Forms.Grid;

namespace Siemens.EVDAVIO.Controls
{
	/// <exclude />
	public class CustomGridCell : GridHeaderCellModel
	{
		protected CustomGridCell(SerializationInfo info, StreamingContext context) : base(info, context) { }
		internal CustomGridCell(GridModel grid) : base(grid) { }
		
		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new CustomGridCellRenderer(control, this);
		}
	}
}
