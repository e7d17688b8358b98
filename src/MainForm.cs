/*
 * Lets the user pick one of several print schemes for a document, remembers the choice locally
 * through FaManager, and sends print or preview requests through Util for the picked file. The
 * constructor binds the list before clearing isInit, so selection events raised during binding are
 * not saved as user choices.
 */
using System;
using System.Windows.Forms;

namespace KdWebShell
{
    public partial class MainForm : Form
    {
        private PrintDataModel _pdm=null;
        /// <summary>
        /// 用于辨别是保存状态还是用户切换状态。当页面初始化时，辨别是初始化状态；否则为用户切换状态。
        /// </summary>
        private bool isInit = true;
        string _djbs = "";
        public MainForm(PrintDataModel pdm,string djbs)
        {
            InitializeComponent();

            FillComboBox(pdm,djbs);
            isInit = false;

        }

        private void FillComboBox(PrintDataModel pdm,string djbs)
        {
            _djbs = djbs;
            _pdm = pdm;

            if (pdm.FaList != null)
            {
                // With this binding the list shows each Famc, while SelectedValue yields the
                // matching Bbwj. That file name is what the buttons send and what the stored
                // default holds.
                this.cbxFalist.DataSource = pdm.FaList;
                this.cbxFalist.DisplayMember = "Famc"; //名称属性
                this.cbxFalist.ValueMember = "Bbwj"; //值属性

                //获取本地配置的值
                string value = FaManager.GetLocalFileName(djbs);
                // The locally stored file must match an entry in the server's list. When it does
                // not, for example the default djbs.fr3 is absent from the list, an error is shown
                // and no preview runs.
                FaItem item = pdm.FaList.Find((FaItem a)=> { return a.Bbwj == value; });
                if (item != null)
                {
                    this.cbxFalist.SelectedValue = item.Bbwj;
                    Util.Preview(pdm);
                }
                else 
                {
                    MessageBox.Show("打印方案出错，请联系管理员。");
                } 
            }
            
        }

        /// <summary>
        /// 打印方案选择事件
        /// </summary>
        private void cbxFalist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isInit)
            {
                //存储方案数据
                FaManager.SetLocalDefault(_djbs,this.cbxFalist.SelectedValue.ToString());
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            Util.PrintX(this.cbxFalist.SelectedValue.ToString());
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            Util.PreviewX(this.cbxFalist.SelectedValue.ToString());
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Environment.Exit(0);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }
    }
}
