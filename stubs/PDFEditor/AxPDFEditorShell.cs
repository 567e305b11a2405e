// PDF エディタ ActiveX (AxIPDFEDITORLib.AxPDFEditorShell) の代わり
// 本物はエンジン全体の設定とライセンスを持つ。ここではエンジン (PdfPig) に設定は要らないので、渡された値を保持するだけ。
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxIPDFEDITORLib
{
    /// <summary>
    /// PDF エディタのシェル (設定とライセンス)
    /// </summary>
    public class AxPDFEditorShell : Control, ISupportInitialize
    {
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private Dictionary<string, string> pending;

        /// <summary>デザイナが設定する ActiveX の状態 (リソースに無ければ null)</summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>シリアル番号</summary>
        public string SerialNumber { get; set; }

        /// <summary>プラグインのライセンスを渡す。代わりのエンジンはライセンスを調べず、何も有効にしない。</summary>
        public void AddLicenseBstr(string plugin, string key)
        {
        }

        /// <summary>設定の変更を始める</summary>
        public void StartSettingChanges()
        {
            pending = new Dictionary<string, string>();
        }

        /// <summary>設定値を一つ変える (FinishSettingChanges で確定)</summary>
        public void set_Setting(string section, string name, string value)
        {
            pending[section + "\\" + name] = value;
        }

        /// <summary>変更した設定を確定する</summary>
        public void FinishSettingChanges()
        {
            foreach (KeyValuePair<string, string> kv in pending)
            {
                settings[kv.Key] = kv.Value;
            }
            pending = null;
        }

        /// <summary>
        /// BeginInit and EndInit do nothing here, whereas an AxHost wrapper generated from an
        /// ActiveX control creates that control during EndInit and applies OcxState; here OcxState
        /// is only held.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
