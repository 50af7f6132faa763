/*
 * Defines a multi-column field type that renders through a ContentTypeIDControl. The constructors
 * only pass their arguments on to SPFieldMultiColumn.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Evsarex.Sharepoint.Publishing.Fields
{
        internal class ContentTypeID : SPFieldMultiColumn
        {
                 public ContentTypeID(SPFieldCollection fields, string fieldname)
                    : base(fields,fieldname)
                {
                }
                public ContentTypeID(SPFieldCollection fields, string typename, string displayname)
                    : base(fields, typename, displayname)
                {
                }
                public override BaseFieldControl FieldRenderingControl
                {
                    get
                    {
                        
                        // Each read builds a new control, bound to this field through the field's
                        // internal name.
                        BaseFieldControl control = new ContentTypeIDControl();
                        control.FieldName = InternalName;
                        return control;
                    }
                }
    }
}
