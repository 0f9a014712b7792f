/*
 * Text box control that turns what the user types into an SQL-style WHERE expression over the text
 * columns supplied by a caller's column generator. Typing restarts a timer, and
 * WhereExpressionChanged is raised only once input pauses for TextInputDelay milliseconds.
 * Listeners then call GenerateWhereExpression. It splits the filter into tokens, matches each
 * token against the columns, and returns the expression together with the parameters it refers to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Card_Builder.Utilities
{
	public partial class TableFilter : UserControl
	{
		private Timer tTextInput;

		public int TextInputDelay
		{
			get { return tTextInput.Interval; }
			set { tTextInput.Interval = value; }
		}

		/// <summary>
		/// Called on every expression build, so the column list reflects whatever the caller
		/// supplies at that moment. Without a generator the expression is always "(1 = 1)".
		/// </summary>
		private Func<ColumnCollection> ColumnGenerator;
		public void SetColumnGenerator(Func<ColumnCollection> Generator)
		{
			this.ColumnGenerator = Generator;
		}

		public bool HasFilter
		{
			get { return !string.IsNullOrEmpty(txtFilter.Text); }
		}

		public event EventHandler WhereExpressionChanged;

		public TableFilter()
		{
			this.tTextInput = new Timer();
			this.tTextInput.Tick += TTextInput_Tick;
			this.TextInputDelay = 200;

			InitializeComponent();

			if (WhereExpressionChanged != null)
				WhereExpressionChanged(this, EventArgs.Empty);
		}

		private void TTextInput_Tick(object sender, EventArgs e)
		{
			if (WhereExpressionChanged != null)
				WhereExpressionChanged(this, EventArgs.Empty);

			tTextInput.Stop();
		}

		private void txtFilter_TextChanged(object sender, EventArgs e)
		{
			// Stopping before starting restarts the interval. A burst of keystrokes therefore
			// yields one event, by default 200 ms after the last key.
			tTextInput.Stop();
			tTextInput.Start();
		}

		private class SearchToken
		{
			public string SourceString { get; set; }
			public string Column { get; set; }
			public string SearchText { get; set; }

			public override int GetHashCode()
			{
				return this.SearchText.GetHashCode();
			}
		}

		private struct GroupChars
		{
			public Char Start;
			public Char End;
		}

		private static readonly GroupChars[] Groupers = new GroupChars[]
		{
			new GroupChars() { Start = '"', End = '"' },
			new GroupChars() { Start = '[', End = ']' },
		};
		private static readonly Dictionary<char, GroupChars> GroupsByStarts = new Dictionary<char, GroupChars>();
		static TableFilter()
		{
			foreach (GroupChars g in Groupers)
				GroupsByStarts.Add(g.Start, g);
		}

		/// <summary>
		/// Splits on whitespace outside a group. A quote or bracket opens a group only at top
		/// level, and the group's delimiters are dropped. For example, type:[Spell Card] fire gives
		/// "type:Spell Card" and "fire". An unclosed group runs to the end of the text. Each token
		/// is split at its first colon only: "type:Spell Card" has Column "type" and SearchText
		/// "Spell Card", and "a:b:c" keeps "b:c" as its text.
		/// </summary>
		private IEnumerable<SearchToken> Tokenize(string Text)
		{
			List<string> tokenStrings = new List<string>();
			StringBuilder cToken = new StringBuilder();
			Stack<GroupChars> groupStack = new Stack<GroupChars>();

			// Break the string into its initial tokens
			// Keep quoted blocks together
			for (int i = 0; i < Text.Length; i++)
			{
				Char c = Text[i];
				if (groupStack.Count > 0 && groupStack.Peek().End == c)
				{
					groupStack.Pop();
				}
				else if (GroupsByStarts.ContainsKey(c) && groupStack.Count == 0)
				{
					groupStack.Push(GroupsByStarts[c]);
				}
				else if (Char.IsWhiteSpace(c) && groupStack.Count == 0)
				{
					if (cToken.Length > 0)
						tokenStrings.Add(cToken.ToString());
					cToken.Clear();
				}
				else
				{
					cToken.Append(c);
				}
			}
			if (cToken.Length > 0)
				tokenStrings.Add(cToken.ToString());

			// Split the tokens into their meanings
			List<SearchToken> tokens = new List<SearchToken>();
			foreach (string t in tokenStrings)
			{
				SearchToken st = new SearchToken();
				string[] colon = t.Split(new char[] { ':' }, 2);
				st.SourceString = t;
				switch (colon.Length)
				{
					case 1:
						st.Column = null;
						st.SearchText = t;
						break;
					case 2:
						st.Column = colon[0];
						st.SearchText = colon[1];
						break;
				}

				tokens.Add(st);
			}
			return tokens;
		}

		private string GenerateWhereExpression(out List<GameData.QueryParameter> parameters)
		{
			StringBuilder sb = new StringBuilder();
			parameters = new List<GameData.QueryParameter>();
			IEnumerable<SearchToken> tokens = Tokenize(txtFilter.Text);

			Dictionary<string, GameData.QueryParameter> searchStrings = new Dictionary<string, GameData.QueryParameter>();

			if (this.ColumnGenerator != null)
			{
				ColumnCollection columns;
				if ((columns = this.ColumnGenerator()) != null && columns.Count > 0 && HasFilter)
				{
					foreach (ColumnData cd in columns)
					{
						// Only text columns are searched; image columns and primary keys are skipped
						if (cd.IsImageColumn || cd.IsPrimaryKey || cd.DataType != typeof(string)) continue;

						for (int i = 0; i < tokens.Count(); i++)
						{
							SearchToken token = tokens.ElementAt(i);
							ColumnData columnData = null;
							if (token.Column != null)
							{
								ColumnData cdi;
								// A token whose column name is found applies only to that column
								// and searches just the text after the colon. If the lookup yields
								// null, the whole token, colon included, is searched in every
								// column.
								if ((cdi = columns[token.Column]) != null)
								{
									columnData = cdi;
									if (cdi != cd)
										continue;
								}
							}

							string tokenString = columnData != null ? token.SearchText : token.SourceString;

							GameData.QueryParameter parameter;
							// Equal search strings share one parameter, named with an underscore
							// and a new GUID without dashes. The same value then appears once in
							// the parameter list, even when it is tested against several columns.
							if (searchStrings.ContainsKey(tokenString))
							{
								parameter = searchStrings[tokenString];
							}
							else
							{
								parameter = new GameData.QueryParameter("_" + Guid.NewGuid().ToString("N"), tokenString);
								parameters.Add(parameter);
								searchStrings.Add(tokenString, parameter);
							}

							if (sb.Length > 0)
								sb.Append(" OR ");
							sb.Append("(");

							sb.Append(HelperFunctions.AddTableBrackets(cd.DisplayName));

							if (cd.DataType == typeof(int))
							{
								sb.Append(" = ");
								sb.Append("@");
								sb.Append(parameter.Name);
							}
							else
							{
								sb.Append(" LIKE ");
								sb.Append("'%' || @");
								sb.Append(parameter.Name);
								sb.Append(" || '%'");
							}
							sb.Append(")");
						}
					}
				}
			}

			// Each test is wrapped in parentheses and joined with OR. With no tests, for example
			// from an empty filter, the result is "(1 = 1)", which matches every row.
			return "(" + (sb.Length > 0 ? sb.ToString() : "1 = 1") + ")";
		}

		public string GenerateWhereExpression(out IEnumerable<GameData.QueryParameter> Parameters)
		{
			List<GameData.QueryParameter> parameters;
			string cmd = GenerateWhereExpression(out parameters);
			Parameters = parameters;
			return cmd;
		}
	}
}
