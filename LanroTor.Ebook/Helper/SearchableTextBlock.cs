/*
 * Shows a book item's name in a WPF TextBlock and, for full-text searches, draws each occurrence
 * of the search key as a bold, highlighted run. When HighlightableText changes, the static
 * callback pushes the model through the private HighlightText setter, which rebuilds Text or
 * Inlines, and then raises OnHighlightableTextChanged. Matching is case-sensitive by default; when
 * IsMatchCase is false, both strings are upper-cased before searching. The highlight brushes fall
 * back to yellow and black when no value has been set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LanroTor.Data.Model;
using System.Windows.Documents;
using System.Windows.Media;

namespace LanroTor.Ebook.Helper
{
    public class SearchableTextBlock : TextBlock
    {
        /// <summary>
        /// Defaults to null; the HighlightBackground getter substitutes yellow when it reads null.
        /// </summary>
        public static readonly DependencyProperty HighlightBackgroundProperty = DependencyProperty.Register("HighlightBackground",
            typeof(Brush),
            typeof(SearchableTextBlock),
            new PropertyMetadata(null));

        public static readonly DependencyProperty HighlightForegroundProperty = DependencyProperty.Register("HighlightForeground",
            typeof(Brush),
            typeof(SearchableTextBlock),
            new PropertyMetadata(null));

        /// <summary>
        /// The change callback is what rebuilds the displayed text whenever a new model is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty HighlightableTextProperty
            = DependencyProperty.Register("HighlightableText",
            typeof(BookModel),
            typeof(SearchableTextBlock),
            new PropertyMetadata(HighlightableTextChanged));

        public static readonly DependencyProperty IsMatchCaseProperty
            = DependencyProperty.Register("IsMatchCase",
            typeof(bool),
            typeof(SearchableTextBlock),
            new UIPropertyMetadata(true));

        public event EventHandler OnHighlightableTextChanged;

        public Brush HighlightBackground
        {
            get
            {
                // A null value is replaced by writing the default into the property, so the first
                // read also stores yellow as a local value.
                if (GetValue(HighlightBackgroundProperty) == null)
                    SetValue(HighlightBackgroundProperty, Brushes.Yellow);
                return (Brush)GetValue(HighlightBackgroundProperty);
            }
            set { SetValue(HighlightBackgroundProperty, value); }
        }

        public Brush HighlightForeground
        {
            get
            {
                if (GetValue(HighlightForegroundProperty) == null)
                    SetValue(HighlightForegroundProperty, Brushes.Black);
                return (Brush)GetValue(HighlightForegroundProperty);
            }
            set { SetValue(HighlightForegroundProperty, value); }
        }

        public BookModel HighlightableText
        {
            get { return (BookModel)GetValue(HighlightableTextProperty); }
            set { SetValue(HighlightableTextProperty, value); }
        }

        public bool IsMatchCase
        {
            get { return (bool)GetValue(IsMatchCaseProperty); }
            set { SetValue(IsMatchCaseProperty, value); }
        }

        /// <summary>
        /// The assigned value is not read; the setter works from HighlightableText, so assigning it
        /// only triggers a rebuild.
        /// </summary>
        private BookModel HighlightText
        {
            set
            {
                // A null model leaves whatever the block already shows.
                if (HighlightableText == null)
                {
                }
                else if (string.IsNullOrEmpty(HighlightableText.KeySearch) ||
                    string.IsNullOrEmpty(HighlightableText.BookItem.Name))
                {
                    // With no key or no name, the name is shown as plain text; if the name is
                    // empty, the content is left unchanged.
                    if (!string.IsNullOrEmpty(HighlightableText.BookItem.Name))
                        Text = HighlightableText.BookItem.Name;
                }
                else
                {
                    if (HighlightableText.FieldType == FieldType.FullText)
                    {
                        // Clearing first stops runs from an earlier model from piling up.
                        Inlines.Clear();
                        // The upper-cased copies are only used to find positions, and runs are cut
                        // from the original name so its casing is kept.
                        string _searchString = IsMatchCase ? HighlightableText.KeySearch : HighlightableText.KeySearch.ToUpper();
                        string _searchedString = IsMatchCase ? HighlightableText.BookItem.Name : HighlightableText.BookItem.Name.ToUpper();
                        string _refactoringName = HighlightableText.BookItem.Name;
                        // For example, name "Cat cat", key "cat", IsMatchCase false: index 0 gives
                        // a highlighted "Cat"; the remainder " cat" gives index 1, a plain " " and
                        // a highlighted "cat"; nothing remains, so no last run is added.
                        while (!string.IsNullOrEmpty(_searchString) &&
                               _searchedString.IndexOf(_searchString) >= 0)
                        {
                            int index = _searchedString.IndexOf(_searchString);
                            Run _normalRun = GenerateRun(_refactoringName.Substring(0, index), false);
                            if (_normalRun != null)
                                Inlines.Add(_normalRun);
                            Run _highlightedRun = GenerateRun(_refactoringName.Substring(index, _searchString.Length), true);
                            if (_highlightedRun != null)
                                Inlines.Add(_highlightedRun);
                            // Both strings are trimmed by the same amount so indexes found in one
                            // stay valid for the other.
                            _searchedString = _searchedString.Substring(index + _searchString.Length);
                            _refactoringName = _refactoringName.Substring(index + _searchString.Length);
                        }
                        // Adds the text after the last match, or the whole name when there was no
                        // match.
                        Run _lastRun = GenerateRun(_refactoringName, false);
                        if (_lastRun != null)
                            Inlines.Add(_lastRun);
                    }
                    else
                    {
                        // Other field types are shown without highlighting.
                        Text = HighlightableText.BookItem.Name;
                    }
                }
            }
        }

        public static void HighlightableTextChanged(DependencyObject inDO, DependencyPropertyChangedEventArgs inArgs)
        {
            // Objects of other types are ignored.
            SearchableTextBlock _textBlock = inDO as SearchableTextBlock;
            if (_textBlock != null)
            {
                _textBlock.HighlightText = _textBlock.HighlightableText;
                // Raised after the rebuild, with null event args.
                if (_textBlock.OnHighlightableTextChanged != null)
                    _textBlock.OnHighlightableTextChanged(_textBlock, null);
            }
        }

        private Run GenerateRun(string searchedString, bool isHighlight)
        {
            // Empty pieces give null so that no empty Run is added; callers check for it.
            if (!string.IsNullOrEmpty(searchedString))
            {
                // Plain runs copy the block's own brushes as they are at build time.
                Run _run = new Run(searchedString)
                {
                    #region [COLOR]
                    Background = isHighlight ? HighlightBackground : Background,
                    Foreground = isHighlight ? HighlightForeground : Foreground,
                    #endregion [COLOR]

                    #region [BOLD]
                    FontWeight = isHighlight ? FontWeights.Bold : FontWeights.Normal
                    #endregion [BOLD]
                };
                return _run;
            }
            return null;
        }
    }


}
