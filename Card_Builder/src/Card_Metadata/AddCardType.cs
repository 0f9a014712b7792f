/*
 * A NameDialog for card types, given the card type meta table and its key column; NewTypeName
 * returns the accepted name.
 */
using Card_Builder.Utilities;

namespace Card_Builder.Card_Metadata
{
    public class AddCardType : NameDialog
    {
        public string NewTypeName { get { return AcceptedName; } }

        public AddCardType(PrintingPress Press)
            : base(Press, CardTypes.MetaTableName, CardTypes.KeyColumn, "type", "Add Card Type", "Card Type")
        {
        }
    }
}
