/*
 * Provides a general alert popup with three layouts: ok only, ok plus cancel, or no buttons.
 * Constructors only store the text, layout and callbacks; OnInit applies them to the view and
 * wires the buttons. Pressing ok clears the cancel callback before closing. Every other way of
 * closing runs the cancel callback through CloseWindowDoEvent. Each callback is nulled after its
 * first run, so it fires at most once however many paths reach it.
 */
using UnityEngine;

namespace CommonUI
{
    public enum SimpleAlertWindowType {
        OnlyOkBtn,
        ConfirmBtn,
        NoBtn 
    }

    public class SimpleAlertWindow : PopupWindow<AlertNode>
    {
        public AlertConfirmButton ConfirmButton { get { return mainNode.adapterNode.contentNode.confirmButton; } }
        public AlertCancelButton CancelButton { get { return mainNode.adapterNode.contentNode.cancelButton; } }

        /// <summary>
        /// When set, the button still runs its callback but the window stays open.
        /// </summary>
        public bool stayAfterCancelEvent = false;
        public bool stayAfterConfirmEvent = false;

        string _title;
        string _content;
        string _okBtnTitle;
        SimpleAlertWindowType _type;
        public event AlertWindowOkEvent _okEvent;
        public event AlertWindowOkEvent _cancelEvent;

        public SimpleAlertWindow(string title, string content)
        {
            updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
            this._okEvent = null;
            this._cancelEvent = null;
        }

        /// <summary>
        /// Overload resolution prefers this one for a call with title, content and one callback,
        /// because no default has to be filled in; the layout therefore stays OnlyOkBtn.
        /// </summary>
        public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null)
        {
            updateView(title, content, SimpleAlertWindowType.OnlyOkBtn);
            this._okEvent = okEvent;
            this._cancelEvent = null;
        }

        /// <summary>
        /// Picked once a cancel callback is passed as the fourth argument, which switches the
        /// layout to ConfirmBtn.
        /// </summary>
        public SimpleAlertWindow(string title, string content, AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null)
        {
            updateView(title, content, SimpleAlertWindowType.ConfirmBtn);
            this._okEvent = okEvent;
            this._cancelEvent = cancelEvent;
        }

        public SimpleAlertWindow(string title, string content, SimpleAlertWindowType type = SimpleAlertWindowType.OnlyOkBtn,
                                 AlertWindowOkEvent okEvent = null, AlertWindowOkEvent cancelEvent = null,string okBtnTitle = null)
        {
            updateView(title, content, type, okBtnTitle);
            this._okEvent = okEvent;
            this._cancelEvent = cancelEvent;
        }

        /// <summary>
        /// Only records values, because the view is built later in OnInit.
        /// </summary>
        private void updateView(string title, string content, SimpleAlertWindowType type , string okBtnTitle = null)
        {
            PackageName = "CommonUI";
            ResourceName = "AlertNode";
            _title = title;
            _content = content;
            _type = type;
            _okBtnTitle = okBtnTitle;
        }

        public override void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null)
        {
            base.CloseWindowDoEvent(removedFromStageEvent);

            // Any close that does not go through OkEvent reaches here with the cancel callback
            // still set, and so runs it.
            DoCancelEvent();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        protected override void OnInit()
        {
            base.OnInit();
            mainNode.adapterNode.contentNode.confirmButton.status.selectedPage = "ok";
            mainNode.adapterNode.contentNode.confirmButton.onClick.Add(OkEvent);
            mainNode.adapterNode.contentNode.cancelButton.onClick.Add(CancelEvent);
            // The close button counts as ok, which means closing through it never runs the cancel
            // callback.
            mainNode.adapterNode.contentNode.closeButton.onClick.Add(OkEvent);

            if ( _type == SimpleAlertWindowType.OnlyOkBtn )
            {
                mainNode.adapterNode.contentNode.status.selectedPage = "onlyOkBtn";
            }
            else if(_type == SimpleAlertWindowType.ConfirmBtn)
            {
                mainNode.adapterNode.contentNode.status.selectedPage = "confirmBtn";
            }
            else
            {
                mainNode.adapterNode.contentNode.status.selectedPage = "noBtn";
            }
            // A null title or content is shown as an empty string rather than left unset.
            mainNode.adapterNode.contentNode.background.text = _title == null ? "" : _title;
            mainNode.adapterNode.contentNode.contentLabel.text = _content == null ? "" : _content;
            if (_okBtnTitle != null)
            {
                mainNode.adapterNode.contentNode.confirmButton.title = _okBtnTitle;
            }
        }

        public void SetViewContent(string content)
        {
            this._content = content;
            // A null content clears the field but leaves the label showing its previous text.
            if (_content != null)
            {
                mainNode.adapterNode.contentNode.contentLabel.text = _content;
            }

        }

        private void OkEvent()
        {
            // Ok is not a cancel: the closing below must not fire the cancel callback.
            _cancelEvent = null;
            if (!stayAfterConfirmEvent)
            {
                // Closes before running the callback, unless stayAfterConfirmEvent keeps the
                // window open.
                this.CloseBtnEvent();
            }
            

            if (_okEvent != null)
            { 
                _okEvent();
                _okEvent = null;
            }
        }

        private void CancelEvent()
        {
            if (!stayAfterCancelEvent)
            {
                this.CloseBtnEvent();
            }
            
            DoCancelEvent();
        }

        private void DoCancelEvent()
        {
            if (_cancelEvent != null)
            {
                _cancelEvent();
                // Cleared after the call, so the callback runs only once even when both
                // CancelEvent and CloseWindowDoEvent reach it.
                _cancelEvent = null;
            }
        }
    }
}
