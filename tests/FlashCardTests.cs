/*
 * Exercises the flash-card deck editor and study viewer end to end. Deck writes a named deck of
 * facts straight through DataAccess. The tests drive the forms by clicking buttons, inserting text
 * and raising protected handlers by reflection, then read the cards back from the database to
 * check what was stored. The form field holds whichever window a test opened, so Dispose can close
 * it when an assertion fails halfway. Next pumps the message loop while a timed slide show changes
 * what is on screen.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlroNor;
using FenveRix.FlashCards;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using TextControl = TXTextControl.TextControl;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;

using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The flash cards (FenveRix): a deck made as the Information Manager's "Create Flash Card
	// Deck" makes it (a deck of the selected facts), edited in FlashCardsEditor and studied in
	// FlashCardViewer, the cards read back from the database through DataAccess.
	public class FlashCardTests : IDisposable
	{
		/// <summary>
		/// A six-character random suffix gives each test instance its own deck name. The rename
		/// test appends " (2)" to it and reads the result back by deck id.
		/// </summary>
		readonly string deckName = "Capitals " + Guid.NewGuid().ToString("N").Substring(0, 6);
		/// <summary>
		/// Holds the editor or viewer under test so Dispose can close it, whether or not the test
		/// reached its own close.
		/// </summary>
		Form form;

		public void Dispose()
		{
			// Done already disposes the window in the tests that reach it, so only a form still
			// open is disposed here.
			if (form != null && !form.IsDisposed)
				form.Dispose();
		}

		/// <summary>A deck of new facts (label on the front, description on the back).</summary>
		int Deck(params string[] labelsAndDescriptions)
		{
			// The arguments are taken in pairs: element i is the card's front (label) and i + 1
			// its back (description), so the count must be even. Facts are linked in argument
			// order, which is the order the editor numbers them 1 / n, 2 / n and so on.
			int deckId = DataAccess.UpdateDeckMaster(deckName);
			for (int i = 0; i < labelsAndDescriptions.Length; i += 2)
				DataAccess.GetAssociationToDeck(deckId, DataAccess.CreateNewFact(labelsAndDescriptions[i], labelsAndDescriptions[i + 1], "", -1));
			return deckId;
		}

		static string Plain(object rtf)
		{
			// A throwaway TextControl turns the stored rich text into plain text, so the
			// assertions compare words rather than markup.
			using (TextControl text = new TextControl())
			{
				text.Load(rtf.ToString(), TXTextControl.StringStreamType.RichTextFormat);
				return text.Text.Trim();
			}
		}

		/// <summary>Types at the start of the text, as the user does (a key press marks the card changed).</summary>
		static void Type(TextControl text, string typed)
		{
			// The caret goes to position 0, so typed text is prefixed. "Capital of " typed on
			// "France" becomes "Capital of France".
			text.Select(0, 0);
			text.SelectedText = typed;
			// OnKeyPress is protected, so it is reached by reflection with the first typed
			// character. Setting SelectedText alone raises no key event.
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(text, new object[] { new KeyPressEventArgs(typed[0]) });
		}

		static void Click(Form f, string button)
		{
			// PerformClick runs the button's Click handlers as a user click would. Find locates
			// the button by its control name.
			Find<Button>(f, button).PerformClick();
		}

		/// <summary>Chooses an entry of a context menu, as its menu item does.</summary>
		internal static void Choose(BarItem item)
		{
			// RaiseClick is not public on BarItem, so reflection is the way to fire the menu
			// item's Click from code.
			typeof(BarItem).GetMethod("RaiseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null);
		}

		/// <summary>What the window shows once it no longer shows from (within 5 seconds).</summary>
		static string Next(Func<string> shown, string from)
		{
			// Polls every 20 ms for up to 5 seconds, pumping messages so the viewer's timer can
			// fire. On a timeout it returns the unchanged value, and the caller's assertion then
			// fails with what was still shown.
			for (DateTime end = DateTime.Now.AddSeconds(5); shown() == from && DateTime.Now < end; Thread.Sleep(20))
				Application.DoEvents();
			return shown();
		}

		[Fact]
		public void ADecksCardsAreChangedAddedDeletedAndTheDeckRenamed()
		{
			// Three cards in this order: France/Paris, Peru/Lima, Japan/Tokyo.
			int deckId = Deck("France", "Paris", "Peru", "Lima", "Japan", "Tokyo");
			FlashCardsEditor editor = new FlashCardsEditor(deckId, deckName);
			form = editor;
			TextControl front = Field<TextControl>(editor, "frontCardTxtCtrl"), back = Field<TextControl>(editor, "backCardTxtCtrl");
			Label index = Field<Label>(editor, "lblFlashCardIndex");
			string renamed = deckName + " (2)";
			// Every step inside must run without any dialog appearing, since the answered list is
			// asserted empty.
			Assert.Empty(Answering(() =>
			{
				editor.Show();
				Application.DoEvents();
				Assert.Equal(new[] { "France", "Paris", "1 / 3" }, new[] { front.Text.Trim(), back.Text.Trim(), index.Text });
				Type(front, "Capital of ");
				// Moving on after the edit makes the editor keep the changed front of card 1,
				// which the final read-back expects.
				Click(editor, "btnNext");
				Assert.Equal(new[] { "Peru", "2 / 3" }, new[] { front.Text.Trim(), index.Text });
				// Deleting Peru leaves France and Japan, so the blank card that Add appends
				// becomes "3 / 3".
				Click(editor, "deleteBtn");
				Click(editor, "addBtn");
				Assert.Equal(new[] { "", "", "3 / 3" }, new[] { front.Text, back.Text, index.Text });
				Type(front, "Italy");
				Type(back, "Rome");
			}));
			// The link bar item opens the hyperlink dialog. BeginInvoke defers the filling until
			// the modal dialog's own message loop runs. The link text lands after "Italy", giving
			// "Italy (Wikipedia)" in the saved front.
			Assert.Equal(new[] { "Insert Hyperlink" }, Answering(() => Choose(Field<BarItem>(editor, "frontTxtLinkBarItm")),
				On<CalvaZo.frmHyperlink>(f => f.BeginInvoke(new Action(() =>
				{
					Find<TextBox>(f, "txtText").Text = " (Wikipedia)";
					Find<TextBox>(f, "txtTarget").Text = "https://en.wikipedia.org/wiki/Italy";
					Find<Button>(f, "btnOK").PerformClick();
				})))));
			Field<TextBox>(editor, "txtTitle").Text = renamed;
			// A changed title makes Done ask before renaming. Yes lets the rename go through to
			// the database.
			Assert.Equal(new[] { "Confirmation: Do you want to update deck name ?" }, Answering(() => Click(editor, "btnDone"), Press("Yes")));

			Assert.True(editor.IsDisposed);
			DataRow[] cards = DataAccess.GetFlashCardsForDeck(deckId);
			// Read back in order: card 1 edited, Peru gone, Japan kept, and the new card holding
			// the link text.
			Assert.Equal(new[] { "Capital of France", "Paris", "Japan", "Tokyo", "Italy (Wikipedia)", "Rome" },
				cards.SelectMany(c => new[] { Plain(c[1]), Plain(c[2]) }));
			// cards[2][1] is the third card's front as stored rich text. It must contain a
			// HYPERLINK field with the target URL, not just the display text.
			Assert.Contains("HYPERLINK \"https://en.wikipedia.org/wiki/Italy\"", cards[2][1].ToString());
			// After the delete the sort order is renumbered without a gap: 1, 2, 3 rather than 1,
			// 3, 4.
			Assert.Equal(new object[] { 1, 2, 3 }, cards.Select(c => c["SortOrder"]));
			Assert.Equal(renamed, DataAccess.GetDataSetTM("SELECT Id,Name FROM dbo.DeckMaster (NOLOCK)").Select().Single(r => (int)r["Id"] == deckId)["Name"]);
		}

		[Fact]
		public void ADeckIsNotLeftWithoutAName()
		{
			int deckId = Deck("Oxygen", "O");
			FlashCardsEditor editor = new FlashCardsEditor(deckId, deckName);
			form = editor;
			editor.Show();
			// A single space counts as no name, so the text is evidently trimmed before it is
			// checked.
			Field<TextBox>(editor, "txtTitle").Text = " ";
			Assert.Equal(new[] { "Validation: Please enter the deck name" }, Answering(() => Click(editor, "btnDone"), Press("OK")));
			// After the validation message the editor stays open and the stored name keeps its
			// original value.
			Assert.True(editor.Visible);
			Assert.Equal(deckName, DataAccess.GetDataSetTM("SELECT Id,Name FROM dbo.DeckMaster (NOLOCK)").Select().Single(r => (int)r["Id"] == deckId)["Name"]);
		}

		[Fact]
		public void ADeckIsStudiedCardByCardFlippedShuffledAndPlayed()
		{
			int deckId = Deck("Iron", "Fe", "Gold", "Au", "Lead", "Pb");
			// The viewer receives the rows already read, together with the deck name for its
			// caption and the id.
			FlashCardViewer viewer = new FlashCardViewer(DataAccess.GetFlashCardsForDeck(deckId), deckName, deckId);
			form = viewer;
			TextControl front = Field<TextControl>(viewer, "frontTxtCtrl"), back = Field<TextControl>(viewer, "backTxtCtrl");
			Label index = Field<Label>(viewer, "lblFlashCardIndex");
			// Front and back text controls share one parent. The one at child index 0 is on top
			// and visible, so the string is the index label plus the card face shown, e.g. "2 / 3
			// Au".
			Func<string> shown = () => index.Text + " " + (front.Parent.Controls.GetChildIndex(front) == 0 ? front : back).Text.Trim();
			Assert.Empty(Answering(() =>
			{
				viewer.Show();
				Application.DoEvents();
				Assert.Equal("Card Study : " + deckName, viewer.Text);
				Assert.Equal("1 / 3 Iron", shown());
				Click(viewer, "btnNext");
				Assert.Equal("2 / 3 Gold", shown());
				Click(viewer, "btnFlipCard");
				Assert.Equal("2 / 3 Au", shown());
				Click(viewer, "btnPrevious");
				Assert.Equal("1 / 3 Iron", shown());

				// Shuffling makes the order unknown, so the test only checks that the shown string
				// is one of the three original pairings.
				Click(viewer, "btnRandomize");
				string[] deck = { "1 / 3 Iron", "2 / 3 Gold", "3 / 3 Lead" };
				Assert.Contains(shown(), deck);

				// Auto play every second: the back, then the next card's front.
				Find<CheckBox>(viewer, "cbSlideShowEnabled").Checked = true;
				Find<NumericUpDown>(viewer, "nudSeconds").Value = 1;
				// flipped keeps the first six characters (the "n / 3 " index) and puts the back of
				// the same card after it, e.g. "2 / 3 Gold" gives "2 / 3 Au".
				string first = shown(), flipped = first.Substring(0, 6) + new[] { "Fe", "Au", "Pb" }[Array.IndexOf(deck, first)];
				Assert.Equal(flipped, Next(shown, first));
				// The second step shows the next card's front. Math.Min caps the index at the last
				// card, so from "3 / 3 Lead" the expected value is "3 / 3 Lead" again.
				Assert.Equal(deck[Math.Min(Array.IndexOf(deck, first) + 1, 2)], Next(shown, flipped));
				Find<CheckBox>(viewer, "cbSlideShowEnabled").Checked = false;

				bool done = false;
				// The handler is attached before Done, because Done both raises the event and
				// disposes the viewer.
				viewer.FlashCardSessionComplete += delegate { done = true; };
				Click(viewer, "btnDone");
				Assert.True(done && viewer.IsDisposed);
			}));
		}
	}
}
