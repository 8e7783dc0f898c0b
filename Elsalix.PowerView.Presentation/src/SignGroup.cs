/*
 * A composite group that accepts a node only when the sign derived from its quantity type equals
 * the group's sign, then routes it to the first accepting child.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class SignGroup : MultipleGroupNodeGroup
    {
          private readonly QuantitySign _quantitySign;

          public SignGroup(QuantitySign quantitySign)
          {
              _quantitySign = quantitySign;
            }
          /// <summary>
          /// Nodes added here become the candidate children. The first constructor starts with
          /// none, so it rejects every node until children are added.
          /// </summary>
          public SignGroup(QuantitySign quantitySign, List<DataNode> dataNodes)
          {
              _quantitySign = quantitySign;
              foreach (DataNode dataNode in dataNodes) { AddNode(dataNode); }
              
            }
        

        public override bool CanAcceptNode(DataNode dataNode)
        {
          if(PQConversion.GetQuantitySign(dataNode.QuantityType) != _quantitySign)
          { return false; }

          return base.CanAcceptNode(dataNode);

        }

        public override string GroupName
        {
            get { return Localization.GetQuantitySign(_quantitySign); }
        }

        public override Bitmap GroupIcon
        {
            get
            {
                // Uses the generic icon whatever the sign.
                return Localization.IconUnknown;
            }
        }
    }
}
