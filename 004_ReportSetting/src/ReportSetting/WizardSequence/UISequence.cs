/*
 * Base for wizard steps that own a form: Run shows the form modally and turns Yes, No or Cancel
 * into the next step, the previous step, or a TerminateUI. Every form assigned through Fm is also
 * kept in a shared static list so that DisposeForms can dispose them all at once. Location and
 * SetProperty act on Fm, so a subclass must set Fm first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ReportETLConfigure.Log;
using ReportSetting.UI;

namespace ReportSetting.WizardSequence
{
    /// <summary>
    /// 画面を持つウィザードシーケンスの基底クラスです。Runはフォームを表示し、その結果で次のシーケンスを決めます。
    /// </summary>
    public class UISequence : Sequence
    {
        protected Form _fm = null;

        /// <summary>
        /// 生成した画面(DisposeFormsで破棄する)
        /// </summary>
        private static readonly List<Form> forms = new List<Form>();

        public static UISequence CreateMain(FormMain fm)
        {
            return new MainUI(fm);
        }

        public Form Fm
        {
            get
            {
                return this._fm;
            }

            protected set
            {
                this._fm = value;
                // Every assignment is recorded, including a repeat of the same form, so
                // DisposeForms may call Dispose on one form more than once.
                forms.Add(value);
            }
        }

        /// <summary>
        /// 画面を破棄します。Monoでは閉じたメッセージボックスのファイナライザが所有画面を再レイアウトし、終了時に落ちるため
        /// </summary>
        public static void DisposeForms()
        {
            forms.ForEach(r => r.Dispose());
            forms.Clear();
        }

        public Point Location
        {
            get
            {
                return this.Fm.Location;
            }
            set
            {
                this.Fm.Location = value;
            }
        }

        public bool IsTerminate
        {
            get
            {
                // TerminateUIに到達したときのみMainUI.Executeのループが終わる
                return this is TerminateUI;
            }
        }

        public UISequence(Sequence prev, Sequence next) : base(prev, next)
        {

        }

        public virtual void SetProperty(ReportSetting.Configure.ConfigureProperty prop, Point location, bool isDbCon)
        {
            base.SetProperty(prop);

            //結果を受け取ってFormにわたす
            this.Location = location;

            IsDbCon = isDbCon;
        }

        public virtual void SetVersionInfo()
        {
            // Subclasses that show version text must override this; the base throws with the
            // step's name.
            throw new InvalidOperationException(this.ToString());
        }

        public virtual UISequence Run()
        {
            UISequence ret = null;

            // Yes:次へ No:戻る Cancel:終了
            DialogResult dr = Fm.ShowDialog();
            Logger.Instance.Debug(this.ToString() + " " + dr.ToString());
            switch (dr)
            {
                case DialogResult.Yes:
                    // Moving forward requires Validation to pass; otherwise an exception carrying
                    // the step's name is thrown instead of returning to the form.
                    if (!Validation())
                    {
                        throw new InvalidOperationException(this.ToString());
                    }
                    // If Next is not a UISequence, the cast yields null.
                    ret = Next as UISequence;
                    break;
                case DialogResult.No:
                    ret = DecisionBack() as UISequence;
                    break;
                case DialogResult.Cancel:
                    ret = new TerminateUI();
                    break;
            }
            return ret;
        }
    }
}
