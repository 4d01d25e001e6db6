/*
 * Routes keyboard shortcuts to three collaborators: a playback controller, a time-range marker
 * control and a timeline. The caller passes the arguments from a key event to OnShortcut, which
 * matches the exact key-plus-modifier combination and calls one method on one collaborator. A key
 * counts as handled only if its collaborator is present, so a shortcut whose target is null passes
 * through as an ordinary keystroke.
 */
using System.Windows.Forms;
using ZennoLin.Timeline;

namespace JalnoVan
{
    //Keyboard Shortcuts
    public class CShortcuts
    {
        /// <summary>
        /// Set once by the constructor and never reassigned; any of the three may be null, which
        /// switches off just the shortcuts that target it.
        /// </summary>
        private PlayerController _player;
        private TimeRangeControl _timeRangeControl;
        private ctrlTimeline _timeline;

        /// <summary>
        /// Stores the references as given without null checks, because each case in OnShortcut
        /// tests its own target before using it.
        /// </summary>
        public CShortcuts(PlayerController Player, TimeRangeControl TimeRangeCtrl, ctrlTimeline timeline)
        {
            _player = Player;
            _timeRangeControl = TimeRangeCtrl;
            _timeline = timeline;
        }

        /// <summary>
        /// Setting SuppressKeyPress only affects Windows Forms when these arguments come from a
        /// KeyDown event, so that is where this method belongs.
        /// </summary>
        public void OnShortcut(KeyEventArgs args)
        {
            // KeyData holds the key code together with the modifier flags, so every case needs an
            // exact match: Keys.A matches a bare A only, while Shift+A or Ctrl+Shift+A match no
            // case and leave Handled unchanged.
            switch (args.KeyData)
            {
                case Keys.Space:
                    if (_player != null)
                    {
                        _player.PlayStop();
                        // Handled is set only inside the null check, so with no player the Space
                        // key still reaches the focused control.
                        args.Handled = true;
                    }
                break;

                // The plain letter and its Ctrl variant are separate KeyData values, so A calls
                // MarkIn and Ctrl+A calls MarkInReload without overlapping.
                case Keys.A:
                    if (_timeRangeControl != null)
                    {
                        _timeRangeControl.MarkIn();
                        args.Handled = true;
                    }
                break;

                case Keys.A | Keys.Control:
                    if (_timeRangeControl != null)
                    {
                        _timeRangeControl.MarkInReload();
                        args.Handled = true;
                    }
                break;

                case Keys.S:
                    if (_timeRangeControl != null)
                    {
                        _timeRangeControl.MarkOut();
                        args.Handled = true;
                    }
                break;

                case Keys.S | Keys.Control:
                    if (_timeRangeControl != null)
                    {
                        _timeRangeControl.MarkOutReload();
                        args.Handled = true;
                    }
                break;

                // The digit-row keys map to zero-based indexes, so Ctrl+1 passes 0 and Ctrl+4
                // passes 3; numeric keypad digits are different key codes and match nothing here.
                case Keys.D1 | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.AddSegment(0);
                        args.Handled = true;
                    }
                break;

                case Keys.D2 | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.AddSegment(1);
                        args.Handled = true;
                    }
                break;

                case Keys.D3 | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.AddSegment(2);
                        args.Handled = true;
                    }
                break;

                case Keys.D4 | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.AddSegment(3);
                        args.Handled = true;
                    }
                break;
                    
                // Alt with the same four digits uses the same index mapping, with Alt+1 passing 0,
                // but renames a segment instead of adding one.
                case Keys.D1 | Keys.Alt:
                    if (_timeline != null)
                    {
                        _timeline.ChangeSegmentName(0);
                        args.Handled = true;
                    }
                break;
                    
                case Keys.D2 | Keys.Alt:
                    if (_timeline != null)
                    {
                        _timeline.ChangeSegmentName(1);
                        args.Handled = true;
                    }
                break;
                    
                case Keys.D3 | Keys.Alt:
                    if (_timeline != null)
                    {
                        _timeline.ChangeSegmentName(2);
                        args.Handled = true;
                    }
                break;

                case Keys.D4 | Keys.Alt:
                    if (_timeline != null)
                    {
                        _timeline.ChangeSegmentName(3);
                        args.Handled = true;
                    }
                break;

                case Keys.I | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.MoveForASecond(-15);
                        args.Handled = true;
                    }
                break;

                case Keys.O | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.MoveForASecond(15);
                        args.Handled = true;
                    }
                break;
                // Ctrl+J and Ctrl+K use the same method with a step of -1 and 1.
                case Keys.J | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.MoveForASecond(-1);
                        args.Handled = true;
                    }
                break;
                case Keys.K | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.MoveForASecond(1);
                        args.Handled = true;
                    }
                break;

                // Ctrl+N and Ctrl+M call MoveForAFrame with -1 and 1, the frame-step counterpart
                // of the second-based keys above.
                case Keys.N | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.MoveForAFrame(-1);
                        args.Handled = true;
                    }
                break;
                
                case Keys.M | Keys.Control:
                    if (_timeline != null)
                    {
                        _timeline.MoveForAFrame(1);
                        args.Handled = true;
                    }
                break;
            }
            // A matched key must not also type its letter into the focused field.
            if (args.Handled)
                args.SuppressKeyPress = true;
        }
    }
}
