/*
 * Narrows a ComboBox's dropdown to the source entries that contain its current text, ignoring
 * case, and keeps per-combo state in the control's Tag. RegisterAutocomplete gets or creates that
 * state, computes the items, records the text, then refills the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace QuateVel
{
    public class ComboBoxFacilities
    {
        private class ComboState
        {
            public string[] Items { get; set; }
            public string Text { get; set; }
        }

        public static void RegisterAutocomplete(ComboBox combo, string[] source)
        {
            var state = getState(combo, source);
            var items = getItems(combo, source, state);
            // Saved only after getItems runs, so that getItems compares the new text against the
            // previous call's text.
            state.Text = combo.Text;

            combo.BeginUpdate();
            combo.Items.Clear();
            combo.Items.AddRange(items);
            combo.EndUpdate();

            combo.SelectionStart = combo.Text.Length;
        }

        private static ComboState getState(ComboBox combo, string[] source)
        {
            var state = combo.Tag as ComboState;
            if (state != null)
                return state;
            state = new ComboState();
            state.Items = source;
            combo.Tag = state;
            return state;
        }

        private static string[] getItems(ComboBox combo, string[] source, ComboState state)
        {
            // Example: after "app", typing "appl" still contains "app" and narrows the earlier
            // matches; "xyz" filters the full source again, and any text under three characters
            // restores the full source.
            if (state.Text == null || combo.Text.Length < 3)
                state.Items = source;
            else if (combo.Text == null || !combo.Text.ToLowerInvariant().Contains(state.Text.ToLowerInvariant()))
                state.Items = source.Where(s => s.ToLowerInvariant().Contains(combo.Text.ToLowerInvariant())).ToArray();
            else
                state.Items = state.Items.Where(s => s.ToLowerInvariant().Contains(combo.Text.ToLowerInvariant())).ToArray();

            return state.Items;
        }
    }
}
