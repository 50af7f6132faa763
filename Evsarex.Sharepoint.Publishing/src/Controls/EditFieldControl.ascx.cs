/*
 * Adds the rendering control of the current item's field named by FieldName. It switches that
 * control to edit mode while the page's web part manager is in design mode, and renders nothing if
 * the item has no such field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace Evsarex.Sharepoint.Publishing.Controls
{
	public class EditFieldControl : UserControl
	{
		private string fieldName;
		private BaseFieldControl baseControl;

		public string FieldName
		{
			get { return fieldName; }
			set { fieldName = value; }
		}	
		public BaseFieldControl BaseControl
		{
			get { return baseControl; }
			set { baseControl = value; }
		}
		/// <summary>
		/// Set when the control is constructed, taking the item of the current request's context.
		/// </summary>
		SPItem item = SPContext.Current.Item;
		protected void Page_Load(object sender, EventArgs e)
		{
			WebPartManager wpm = WebPartManager.GetCurrentWebPartManager(this.Page);

			if (item.Fields.ContainsField(FieldName))
			{
				baseControl = item.Fields[FieldName].FieldRenderingControl;
				if (wpm.DisplayMode == WebPartManager.DesignDisplayMode)
				{
					baseControl.ControlMode = SPControlMode.Edit;
				}
				this.Controls.Add(baseControl);
			}
		}
	}
}
