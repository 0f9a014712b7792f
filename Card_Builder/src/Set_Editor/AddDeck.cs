/*
 * A deck-naming dialog: NameDialog set up with the deck editor's meta table, key column and deck
 * labels; NewDeckName passes on the name the base accepted.
 */
using Card_Builder.Utilities;

namespace Card_Builder.Set_Editor
{
    public class AddDeck : NameDialog
    {
        public string NewDeckName { get { return AcceptedName; } }

        public AddDeck(PrintingPress Press)
            : base(Press, DeckEditor.MetaTableName, DeckEditor.KeyColumn, "deck", "Add Deck", "Deck")
        {
        }
    }
}
