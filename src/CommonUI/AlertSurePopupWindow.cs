/*
 * Shows a single-button confirmation popup. It takes its title, body and localized button text at
 * construction and applies them when the view is initialised. The ok callback runs after the
 * window closes and at most once.
 */
using UnityEngine;

namespace CommonUI
{
    public class AlertSurePopupWindow : PopupWindow<AlertSurePopupNode>
    {
        public event AlertWindowOkEvent _okEvent;

        string _title;
        string _content;
        string _btnText;
        public AlertConfirmButton ConfirmButton;

        bool _showCloseBtn;

        public AlertSurePopupWindow(string title, string content, string btnText = "sure", bool showCloseBtn = true, AlertWindowOkEvent okEvent = null)
        {
            PackageName = "CommonUI";
            ResourceName = "AlertSurePopupNode";
            _title = title;
            _content = content;
            // The button text is localized here at construction, so the default "sure" acts as a
            // localization key.
            _btnText = Common.LocalizedStringForKey(btnText);
            _showCloseBtn = showCloseBtn;
            _okEvent += okEvent;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void OnInit()
        {
            base.OnInit();
            ConfirmButton = mainNode.adapterNode.confirmButton;
            ConfirmButton.title = _btnText;
            ConfirmButton.status.selectedPage = "sure";
            ConfirmButton.onClick.Add(SureEvent);

            // A null title or content leaves whatever text the package itself defines.
            if (_title != null)
            {
                mainNode.adapterNode.background.text = _title;
            }

            if(_content != null)
            {
                mainNode.adapterNode.contentLabel.text = _content;
            }
        }

        private void SureEvent()
        {
            // Closes first, then runs the callback. Clearing it afterwards means a repeated click
            // cannot fire it a second time.
            this.CloseBtnEvent();

            if (_okEvent != null)
            {
                _okEvent();
                _okEvent = null;
            }
        }
    }
}
