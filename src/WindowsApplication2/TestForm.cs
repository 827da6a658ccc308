/*
 * Runs a drill in one window that mixes spelling and arithmetic problems, reads them aloud through
 * a SAPI voice, checks each typed answer and keeps its settings in the current user's registry.
 * Start first sets up every problem generator. It then builds a weighted pool of problem types and
 * hands off to Next. Next checks the previous answer, refreshes the statistics and draws the next
 * problem, until Stop is pressed or the spelling-only pool runs out. Two control arrays fix the
 * order in which parameters and check boxes are saved on close and read back on load, so both
 * sides must agree on that order. The error list offers a right-click menu and a double-click to
 * exclude a spelling word or hear it again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;


namespace WindowsApplication2
{
    /// <summary>
    /// Keeps the test state between clicks: curProblem is the problem on screen, problemTypes the
    /// weighted pool, timeStart the start of the run and exclusionWords the ';'-joined words left
    /// out of spelling.
    /// </summary>
    public class TestForm : Form
    {
        private SplitContainer splitContainer1;
        private TabControl tabControl;
        private TabPage tabHist;
        private Button btnStart;
        private TextBox txtAnswer;
        private TabPage tabStat;
        private TabPage tabCfg;
        private System.Windows.Forms.Timer timer1;
        private Label label4;
        private TrackBar cfgRate;
        private TrackBar cfgVolume;
        private Label label3;
        private ComboBox cfgVoiceList;
        private Label label2;
        private OpenFileDialog openFileDialog1;
        private Button cfgMoreFile;
        private TextBox cfgStoryFile;
        private Button btnStop;
        private Button btnNext;
        private ListView lstHistory;
        private ListView lstErrors;
        private Label label8;
        private Label label6;
        private Label label11;
        private Label label10;
        private Label statRatio;
        private Label statAvg;
        private Label statErrors;
        private Label statTotal;
        private CheckBox chkMathSpeech;
        private CheckBox cfgIfSpell;
        private CheckBox cfgIfDiv;
        private CheckBox cfgIfMult;
        private CheckBox cfgIfSub;
        private CheckBox cfgIfAdd;
        private Label label22;
        private Label label20;
        private Label label18;
        private Label label21;
        private Label label19;
        private Label label16;
        private Label label17;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label9;
        private Label label7;
        private Label label5;
        private TextBox cfgSpellRatio;
        private TextBox cfgDivRatio;
        private TextBox cfgMultRatio;
        private TextBox cfgSubRatio;
        private TextBox cfgAddRatio;
        private TextBox cfgDivMax;
        private TextBox cfgMultMax;
        private TextBox cfgSubMax;
        private TextBox cfgDivMin;
        private TextBox cfgMultMin;
        private TextBox cfgSubMin;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private Label ProblemDef;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private SplitContainer splitContainer2;
        private TextBox cfgAddMax;
        private TextBox cfgAddMin;
        private System.Windows.Forms.ContextMenuStrip menuExcludeWord;
        private System.Windows.Forms.ToolStripMenuItem menuItemExclude;
        private Button btnExcl;
        private System.Windows.Forms.ToolStripMenuItem menuItemSound;
        private CheckBox cfgSentence;
        private TabPage tabAbout;
        private System.Windows.Forms.WebBrowser AboutBrowser;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.ProblemDef = new System.Windows.Forms.Label();
            this.txtAnswer = new System.Windows.Forms.TextBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabHist = new System.Windows.Forms.TabPage();
            this.lstHistory = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabStat = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.lstErrors = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.statRatio = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.statAvg = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.statErrors = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.statTotal = new System.Windows.Forms.Label();
            this.tabCfg = new System.Windows.Forms.TabPage();
            this.cfgSentence = new System.Windows.Forms.CheckBox();
            this.btnExcl = new System.Windows.Forms.Button();
            this.cfgAddMax = new System.Windows.Forms.TextBox();
            this.cfgAddMin = new System.Windows.Forms.TextBox();
            this.cfgDivMax = new System.Windows.Forms.TextBox();
            this.cfgMultMax = new System.Windows.Forms.TextBox();
            this.cfgSubMax = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.cfgDivMin = new System.Windows.Forms.TextBox();
            this.cfgMultMin = new System.Windows.Forms.TextBox();
            this.cfgSubMin = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cfgSpellRatio = new System.Windows.Forms.TextBox();
            this.cfgDivRatio = new System.Windows.Forms.TextBox();
            this.cfgMultRatio = new System.Windows.Forms.TextBox();
            this.cfgSubRatio = new System.Windows.Forms.TextBox();
            this.cfgAddRatio = new System.Windows.Forms.TextBox();
            this.chkMathSpeech = new System.Windows.Forms.CheckBox();
            this.cfgIfSpell = new System.Windows.Forms.CheckBox();
            this.cfgIfDiv = new System.Windows.Forms.CheckBox();
            this.cfgIfMult = new System.Windows.Forms.CheckBox();
            this.cfgIfSub = new System.Windows.Forms.CheckBox();
            this.cfgIfAdd = new System.Windows.Forms.CheckBox();
            this.cfgMoreFile = new System.Windows.Forms.Button();
            this.cfgStoryFile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cfgRate = new System.Windows.Forms.TrackBar();
            this.cfgVolume = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.cfgVoiceList = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabAbout = new System.Windows.Forms.TabPage();
            this.AboutBrowser = new System.Windows.Forms.WebBrowser();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuExcludeWord = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemExclude = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSound = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabHist.SuspendLayout();
            this.tabStat.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabCfg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cfgRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cfgVolume)).BeginInit();
            this.tabAbout.SuspendLayout();
            this.menuExcludeWord.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(6);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnStop);
            this.splitContainer1.Panel1.Controls.Add(this.btnNext);
            this.splitContainer1.Panel1.Controls.Add(this.btnStart);
            this.splitContainer1.Panel1.Controls.Add(this.ProblemDef);
            this.splitContainer1.Panel1.Controls.Add(this.txtAnswer);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl);
            this.splitContainer1.Size = new System.Drawing.Size(816, 495);
            this.splitContainer1.SplitterDistance = 159;
            this.splitContainer1.SplitterWidth = 7;
            this.splitContainer1.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(514, 90);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(66, 42);
            this.btnStop.TabIndex = 5;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnNext
            // 
            this.btnNext.Enabled = false;
            this.btnNext.Location = new System.Drawing.Point(424, 90);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(66, 42);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(334, 90);
            this.btnStart.Margin = new System.Windows.Forms.Padding(6);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(66, 42);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // ProblemDef
            // 
            this.ProblemDef.AutoSize = true;
            this.ProblemDef.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProblemDef.Location = new System.Drawing.Point(15, 31);
            this.ProblemDef.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ProblemDef.Name = "ProblemDef";
            this.ProblemDef.Size = new System.Drawing.Size(180, 24);
            this.ProblemDef.TabIndex = 0;
            this.ProblemDef.Text = "Type the word here:";
            // 
            // txtAnswer
            // 
            this.txtAnswer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAnswer.Location = new System.Drawing.Point(207, 26);
            this.txtAnswer.Margin = new System.Windows.Forms.Padding(6);
            this.txtAnswer.Name = "txtAnswer";
            this.txtAnswer.Size = new System.Drawing.Size(373, 29);
            this.txtAnswer.TabIndex = 1;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabHist);
            this.tabControl.Controls.Add(this.tabStat);
            this.tabControl.Controls.Add(this.tabCfg);
            this.tabControl.Controls.Add(this.tabAbout);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(6);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(816, 329);
            this.tabControl.TabIndex = 0;
            // 
            // tabHist
            // 
            this.tabHist.Controls.Add(this.lstHistory);
            this.tabHist.Location = new System.Drawing.Point(4, 33);
            this.tabHist.Margin = new System.Windows.Forms.Padding(6);
            this.tabHist.Name = "tabHist";
            this.tabHist.Padding = new System.Windows.Forms.Padding(6);
            this.tabHist.Size = new System.Drawing.Size(808, 292);
            this.tabHist.TabIndex = 0;
            this.tabHist.Text = "History";
            this.tabHist.UseVisualStyleBackColor = true;
            // 
            // lstHistory
            // 
            this.lstHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstHistory.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstHistory.FullRowSelect = true;
            this.lstHistory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstHistory.Location = new System.Drawing.Point(6, 6);
            this.lstHistory.Name = "lstHistory";
            this.lstHistory.Size = new System.Drawing.Size(796, 280);
            this.lstHistory.TabIndex = 0;
            this.lstHistory.UseCompatibleStateImageBehavior = false;
            this.lstHistory.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "#";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Problem";
            this.columnHeader2.Width = 1000;
            // 
            // tabStat
            // 
            this.tabStat.Controls.Add(this.splitContainer2);
            this.tabStat.Location = new System.Drawing.Point(4, 22);
            this.tabStat.Name = "tabStat";
            this.tabStat.Size = new System.Drawing.Size(808, 303);
            this.tabStat.TabIndex = 2;
            this.tabStat.Text = "Stats";
            this.tabStat.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lstErrors);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.label6);
            this.splitContainer2.Panel2.Controls.Add(this.statRatio);
            this.splitContainer2.Panel2.Controls.Add(this.label8);
            this.splitContainer2.Panel2.Controls.Add(this.statAvg);
            this.splitContainer2.Panel2.Controls.Add(this.label10);
            this.splitContainer2.Panel2.Controls.Add(this.statErrors);
            this.splitContainer2.Panel2.Controls.Add(this.label11);
            this.splitContainer2.Panel2.Controls.Add(this.statTotal);
            this.splitContainer2.Size = new System.Drawing.Size(808, 303);
            this.splitContainer2.SplitterDistance = 452;
            this.splitContainer2.TabIndex = 11;
            // 
            // lstErrors
            // 
            this.lstErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lstErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstErrors.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstErrors.FullRowSelect = true;
            this.lstErrors.Location = new System.Drawing.Point(0, 0);
            this.lstErrors.Name = "lstErrors";
            this.lstErrors.Size = new System.Drawing.Size(452, 303);
            this.lstErrors.TabIndex = 0;
            this.lstErrors.UseCompatibleStateImageBehavior = false;
            this.lstErrors.View = System.Windows.Forms.View.Details;
            this.lstErrors.DoubleClick += new System.EventHandler(this.menuItemSound_Click);
            this.lstErrors.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstErrors_MouseUp);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "#";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Problem";
            this.columnHeader4.Width = 1000;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Answer";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(2, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 24);
            this.label6.TabIndex = 0;
            this.label6.Text = "Total Problems";
            // 
            // statRatio
            // 
            this.statRatio.AutoSize = true;
            this.statRatio.Location = new System.Drawing.Point(167, 126);
            this.statRatio.Name = "statRatio";
            this.statRatio.Size = new System.Drawing.Size(35, 24);
            this.statRatio.TabIndex = 10;
            this.statRatio.Text = "0%";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 52);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(107, 24);
            this.label8.TabIndex = 2;
            this.label8.Text = "Num Errors";
            // 
            // statAvg
            // 
            this.statAvg.AutoSize = true;
            this.statAvg.Location = new System.Drawing.Point(167, 91);
            this.statAvg.Name = "statAvg";
            this.statAvg.Size = new System.Drawing.Size(20, 24);
            this.statAvg.TabIndex = 9;
            this.statAvg.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(2, 88);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(129, 24);
            this.label10.TabIndex = 4;
            this.label10.Text = "Average Time";
            // 
            // statErrors
            // 
            this.statErrors.AutoSize = true;
            this.statErrors.Location = new System.Drawing.Point(167, 55);
            this.statErrors.Name = "statErrors";
            this.statErrors.Size = new System.Drawing.Size(20, 24);
            this.statErrors.TabIndex = 8;
            this.statErrors.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 126);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(129, 24);
            this.label11.TabIndex = 5;
            this.label11.Text = "Success Ratio";
            // 
            // statTotal
            // 
            this.statTotal.AutoSize = true;
            this.statTotal.Location = new System.Drawing.Point(167, 16);
            this.statTotal.Name = "statTotal";
            this.statTotal.Size = new System.Drawing.Size(20, 24);
            this.statTotal.TabIndex = 7;
            this.statTotal.Text = "0";
            // 
            // tabCfg
            // 
            this.tabCfg.Controls.Add(this.cfgSentence);
            this.tabCfg.Controls.Add(this.btnExcl);
            this.tabCfg.Controls.Add(this.cfgAddMax);
            this.tabCfg.Controls.Add(this.cfgAddMin);
            this.tabCfg.Controls.Add(this.cfgDivMax);
            this.tabCfg.Controls.Add(this.cfgMultMax);
            this.tabCfg.Controls.Add(this.cfgSubMax);
            this.tabCfg.Controls.Add(this.label22);
            this.tabCfg.Controls.Add(this.label20);
            this.tabCfg.Controls.Add(this.label18);
            this.tabCfg.Controls.Add(this.label21);
            this.tabCfg.Controls.Add(this.label19);
            this.tabCfg.Controls.Add(this.label16);
            this.tabCfg.Controls.Add(this.label17);
            this.tabCfg.Controls.Add(this.cfgDivMin);
            this.tabCfg.Controls.Add(this.cfgMultMin);
            this.tabCfg.Controls.Add(this.cfgSubMin);
            this.tabCfg.Controls.Add(this.label15);
            this.tabCfg.Controls.Add(this.label14);
            this.tabCfg.Controls.Add(this.label13);
            this.tabCfg.Controls.Add(this.label12);
            this.tabCfg.Controls.Add(this.label9);
            this.tabCfg.Controls.Add(this.label7);
            this.tabCfg.Controls.Add(this.label5);
            this.tabCfg.Controls.Add(this.cfgSpellRatio);
            this.tabCfg.Controls.Add(this.cfgDivRatio);
            this.tabCfg.Controls.Add(this.cfgMultRatio);
            this.tabCfg.Controls.Add(this.cfgSubRatio);
            this.tabCfg.Controls.Add(this.cfgAddRatio);
            this.tabCfg.Controls.Add(this.chkMathSpeech);
            this.tabCfg.Controls.Add(this.cfgIfSpell);
            this.tabCfg.Controls.Add(this.cfgIfDiv);
            this.tabCfg.Controls.Add(this.cfgIfMult);
            this.tabCfg.Controls.Add(this.cfgIfSub);
            this.tabCfg.Controls.Add(this.cfgIfAdd);
            this.tabCfg.Controls.Add(this.cfgMoreFile);
            this.tabCfg.Controls.Add(this.cfgStoryFile);
            this.tabCfg.Controls.Add(this.label4);
            this.tabCfg.Controls.Add(this.cfgRate);
            this.tabCfg.Controls.Add(this.cfgVolume);
            this.tabCfg.Controls.Add(this.label3);
            this.tabCfg.Controls.Add(this.cfgVoiceList);
            this.tabCfg.Controls.Add(this.label2);
            this.tabCfg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabCfg.Location = new System.Drawing.Point(4, 22);
            this.tabCfg.Name = "tabCfg";
            this.tabCfg.Size = new System.Drawing.Size(808, 303);
            this.tabCfg.TabIndex = 3;
            this.tabCfg.Text = "Config";
            this.tabCfg.UseVisualStyleBackColor = true;
            // 
            // cfgSentence
            // 
            this.cfgSentence.AutoSize = true;
            this.cfgSentence.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.cfgSentence.Location = new System.Drawing.Point(227, 156);
            this.cfgSentence.Name = "cfgSentence";
            this.cfgSentence.Size = new System.Drawing.Size(107, 17);
            this.cfgSentence.TabIndex = 26;
            this.cfgSentence.Text = "Explain sentence";
            this.cfgSentence.UseVisualStyleBackColor = true;
            // 
            // btnExcl
            // 
            this.btnExcl.Location = new System.Drawing.Point(404, 156);
            this.btnExcl.Name = "btnExcl";
            this.btnExcl.Size = new System.Drawing.Size(70, 26);
            this.btnExcl.TabIndex = 25;
            this.btnExcl.Text = "Exclusions";
            this.btnExcl.UseVisualStyleBackColor = true;
            this.btnExcl.Click += new System.EventHandler(this.btnExcl_Click);
            // 
            // cfgAddMax
            // 
            this.cfgAddMax.Location = new System.Drawing.Point(436, 24);
            this.cfgAddMax.Name = "cfgAddMax";
            this.cfgAddMax.Size = new System.Drawing.Size(26, 20);
            this.cfgAddMax.TabIndex = 24;
            this.cfgAddMax.Text = "30";
            // 
            // cfgAddMin
            // 
            this.cfgAddMin.Location = new System.Drawing.Point(296, 25);
            this.cfgAddMin.Name = "cfgAddMin";
            this.cfgAddMin.Size = new System.Drawing.Size(33, 20);
            this.cfgAddMin.TabIndex = 23;
            this.cfgAddMin.Text = "1";
            // 
            // cfgDivMax
            // 
            this.cfgDivMax.Location = new System.Drawing.Point(436, 101);
            this.cfgDivMax.Name = "cfgDivMax";
            this.cfgDivMax.Size = new System.Drawing.Size(26, 20);
            this.cfgDivMax.TabIndex = 21;
            this.cfgDivMax.Text = "10";
            // 
            // cfgMultMax
            // 
            this.cfgMultMax.Location = new System.Drawing.Point(436, 75);
            this.cfgMultMax.Name = "cfgMultMax";
            this.cfgMultMax.Size = new System.Drawing.Size(26, 20);
            this.cfgMultMax.TabIndex = 21;
            this.cfgMultMax.Text = "10";
            // 
            // cfgSubMax
            // 
            this.cfgSubMax.Location = new System.Drawing.Point(436, 49);
            this.cfgSubMax.Name = "cfgSubMax";
            this.cfgSubMax.Size = new System.Drawing.Size(26, 20);
            this.cfgSubMax.TabIndex = 21;
            this.cfgSubMax.Text = "30";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(359, 104);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(60, 13);
            this.label22.TabIndex = 20;
            this.label22.Text = "Max Result";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(359, 78);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(71, 13);
            this.label20.TabIndex = 20;
            this.label20.Text = "Max Operand";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(359, 52);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(60, 13);
            this.label18.TabIndex = 20;
            this.label18.Text = "Max Result";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(224, 104);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(66, 13);
            this.label21.TabIndex = 18;
            this.label21.Text = "Min operand";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(224, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(66, 13);
            this.label19.TabIndex = 18;
            this.label19.Text = "Min operand";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(359, 26);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 13);
            this.label16.TabIndex = 20;
            this.label16.Text = "Max Result";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(224, 52);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(66, 13);
            this.label17.TabIndex = 18;
            this.label17.Text = "Min operand";
            // 
            // cfgDivMin
            // 
            this.cfgDivMin.Location = new System.Drawing.Point(296, 101);
            this.cfgDivMin.Name = "cfgDivMin";
            this.cfgDivMin.Size = new System.Drawing.Size(33, 20);
            this.cfgDivMin.TabIndex = 19;
            this.cfgDivMin.Text = "1";
            // 
            // cfgMultMin
            // 
            this.cfgMultMin.Location = new System.Drawing.Point(296, 75);
            this.cfgMultMin.Name = "cfgMultMin";
            this.cfgMultMin.Size = new System.Drawing.Size(33, 20);
            this.cfgMultMin.TabIndex = 19;
            this.cfgMultMin.Text = "1";
            // 
            // cfgSubMin
            // 
            this.cfgSubMin.Location = new System.Drawing.Point(296, 49);
            this.cfgSubMin.Name = "cfgSubMin";
            this.cfgSubMin.Size = new System.Drawing.Size(33, 20);
            this.cfgSubMin.TabIndex = 19;
            this.cfgSubMin.Text = "1";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(224, 26);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(66, 13);
            this.label15.TabIndex = 18;
            this.label15.Text = "Min operand";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(221, 136);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(50, 13);
            this.label14.TabIndex = 17;
            this.label14.Text = "Story file:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(153, 130);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(15, 13);
            this.label13.TabIndex = 16;
            this.label13.Text = "%";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(153, 104);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(15, 13);
            this.label12.TabIndex = 16;
            this.label12.Text = "%";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(153, 79);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(15, 13);
            this.label9.TabIndex = 16;
            this.label9.Text = "%";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(153, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(15, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "%";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(153, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(15, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "%";
            // 
            // cfgSpellRatio
            // 
            this.cfgSpellRatio.Location = new System.Drawing.Point(111, 127);
            this.cfgSpellRatio.Name = "cfgSpellRatio";
            this.cfgSpellRatio.Size = new System.Drawing.Size(44, 20);
            this.cfgSpellRatio.TabIndex = 15;
            this.cfgSpellRatio.Text = "20";
            // 
            // cfgDivRatio
            // 
            this.cfgDivRatio.Location = new System.Drawing.Point(111, 101);
            this.cfgDivRatio.Name = "cfgDivRatio";
            this.cfgDivRatio.Size = new System.Drawing.Size(44, 20);
            this.cfgDivRatio.TabIndex = 15;
            this.cfgDivRatio.Text = "20";
            // 
            // cfgMultRatio
            // 
            this.cfgMultRatio.Location = new System.Drawing.Point(111, 75);
            this.cfgMultRatio.Name = "cfgMultRatio";
            this.cfgMultRatio.Size = new System.Drawing.Size(44, 20);
            this.cfgMultRatio.TabIndex = 15;
            this.cfgMultRatio.Text = "20";
            // 
            // cfgSubRatio
            // 
            this.cfgSubRatio.Location = new System.Drawing.Point(111, 49);
            this.cfgSubRatio.Name = "cfgSubRatio";
            this.cfgSubRatio.Size = new System.Drawing.Size(44, 20);
            this.cfgSubRatio.TabIndex = 15;
            this.cfgSubRatio.Text = "20";
            // 
            // cfgAddRatio
            // 
            this.cfgAddRatio.Location = new System.Drawing.Point(111, 25);
            this.cfgAddRatio.Name = "cfgAddRatio";
            this.cfgAddRatio.Size = new System.Drawing.Size(44, 20);
            this.cfgAddRatio.TabIndex = 15;
            this.cfgAddRatio.Text = "20";
            // 
            // chkMathSpeech
            // 
            this.chkMathSpeech.AutoSize = true;
            this.chkMathSpeech.Checked = true;
            this.chkMathSpeech.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMathSpeech.Location = new System.Drawing.Point(227, 176);
            this.chkMathSpeech.Name = "chkMathSpeech";
            this.chkMathSpeech.Size = new System.Drawing.Size(139, 17);
            this.chkMathSpeech.TabIndex = 14;
            this.chkMathSpeech.Text = "Speecify Math problems";
            this.chkMathSpeech.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMathSpeech.UseVisualStyleBackColor = true;
            // 
            // cfgIfSpell
            // 
            this.cfgIfSpell.AutoSize = true;
            this.cfgIfSpell.Checked = true;
            this.cfgIfSpell.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cfgIfSpell.Location = new System.Drawing.Point(13, 133);
            this.cfgIfSpell.Name = "cfgIfSpell";
            this.cfgIfSpell.Size = new System.Drawing.Size(49, 17);
            this.cfgIfSpell.TabIndex = 13;
            this.cfgIfSpell.Text = "Spell";
            this.cfgIfSpell.UseVisualStyleBackColor = true;
            // 
            // cfgIfDiv
            // 
            this.cfgIfDiv.AutoSize = true;
            this.cfgIfDiv.Checked = true;
            this.cfgIfDiv.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cfgIfDiv.Location = new System.Drawing.Point(13, 106);
            this.cfgIfDiv.Name = "cfgIfDiv";
            this.cfgIfDiv.Size = new System.Drawing.Size(56, 17);
            this.cfgIfDiv.TabIndex = 12;
            this.cfgIfDiv.Text = "Divide";
            this.cfgIfDiv.UseVisualStyleBackColor = true;
            // 
            // cfgIfMult
            // 
            this.cfgIfMult.AutoSize = true;
            this.cfgIfMult.Checked = true;
            this.cfgIfMult.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cfgIfMult.Location = new System.Drawing.Point(13, 79);
            this.cfgIfMult.Name = "cfgIfMult";
            this.cfgIfMult.Size = new System.Drawing.Size(61, 17);
            this.cfgIfMult.TabIndex = 11;
            this.cfgIfMult.Text = "Multiply";
            this.cfgIfMult.UseVisualStyleBackColor = true;
            // 
            // cfgIfSub
            // 
            this.cfgIfSub.AutoSize = true;
            this.cfgIfSub.Checked = true;
            this.cfgIfSub.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cfgIfSub.Location = new System.Drawing.Point(13, 52);
            this.cfgIfSub.Name = "cfgIfSub";
            this.cfgIfSub.Size = new System.Drawing.Size(71, 17);
            this.cfgIfSub.TabIndex = 10;
            this.cfgIfSub.Text = "Substract";
            this.cfgIfSub.UseVisualStyleBackColor = true;
            // 
            // cfgIfAdd
            // 
            this.cfgIfAdd.AutoSize = true;
            this.cfgIfAdd.Checked = true;
            this.cfgIfAdd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cfgIfAdd.Location = new System.Drawing.Point(13, 25);
            this.cfgIfAdd.Name = "cfgIfAdd";
            this.cfgIfAdd.Size = new System.Drawing.Size(45, 17);
            this.cfgIfAdd.TabIndex = 9;
            this.cfgIfAdd.Text = "Add";
            this.cfgIfAdd.UseVisualStyleBackColor = true;
            // 
            // cfgMoreFile
            // 
            this.cfgMoreFile.Location = new System.Drawing.Point(448, 130);
            this.cfgMoreFile.Name = "cfgMoreFile";
            this.cfgMoreFile.Size = new System.Drawing.Size(26, 20);
            this.cfgMoreFile.TabIndex = 8;
            this.cfgMoreFile.Text = "...";
            this.cfgMoreFile.UseVisualStyleBackColor = true;
            this.cfgMoreFile.Click += new System.EventHandler(this.cfgMoreFile_Click);
            // 
            // cfgStoryFile
            // 
            this.cfgStoryFile.Location = new System.Drawing.Point(275, 130);
            this.cfgStoryFile.Name = "cfgStoryFile";
            this.cfgStoryFile.Size = new System.Drawing.Size(176, 20);
            this.cfgStoryFile.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(245, 215);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Rate";
            // 
            // cfgRate
            // 
            this.cfgRate.Location = new System.Drawing.Point(281, 205);
            this.cfgRate.Minimum = -10;
            this.cfgRate.Name = "cfgRate";
            this.cfgRate.Size = new System.Drawing.Size(124, 42);
            this.cfgRate.TabIndex = 4;
            this.cfgRate.Scroll += new System.EventHandler(this.cfgRate_Scroll);
            // 
            // cfgVolume
            // 
            this.cfgVolume.Location = new System.Drawing.Point(90, 207);
            this.cfgVolume.Maximum = 100;
            this.cfgVolume.Name = "cfgVolume";
            this.cfgVolume.Size = new System.Drawing.Size(124, 42);
            this.cfgVolume.TabIndex = 3;
            this.cfgVolume.TickFrequency = 5;
            this.cfgVolume.Value = 50;
            this.cfgVolume.Scroll += new System.EventHandler(this.cfgVolume_Scroll);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 215);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Volume";
            // 
            // cfgVoiceList
            // 
            this.cfgVoiceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cfgVoiceList.FormattingEnabled = true;
            this.cfgVoiceList.Location = new System.Drawing.Point(90, 180);
            this.cfgVoiceList.Name = "cfgVoiceList";
            this.cfgVoiceList.Size = new System.Drawing.Size(124, 21);
            this.cfgVoiceList.TabIndex = 1;
            this.cfgVoiceList.SelectedIndexChanged += new System.EventHandler(this.cfgVoiceList_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Voice";
            // 
            // tabAbout
            // 
            this.tabAbout.Controls.Add(this.AboutBrowser);
            this.tabAbout.Location = new System.Drawing.Point(4, 33);
            this.tabAbout.Name = "tabAbout";
            this.tabAbout.Size = new System.Drawing.Size(808, 292);
            this.tabAbout.TabIndex = 4;
            this.tabAbout.Text = "About";
            this.tabAbout.UseVisualStyleBackColor = true;
            // 
            // AboutBrowser
            // 
            this.AboutBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AboutBrowser.Location = new System.Drawing.Point(0, 0);
            this.AboutBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.AboutBrowser.Name = "AboutBrowser";
            this.AboutBrowser.Size = new System.Drawing.Size(808, 292);
            this.AboutBrowser.TabIndex = 0;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // menuExcludeWord
            // 
            this.menuExcludeWord.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemExclude,
            this.menuItemSound});
            this.menuExcludeWord.Name = "menuExcludeWord";
            this.menuExcludeWord.Size = new System.Drawing.Size(159, 48);
            // 
            // menuItemExclude
            // 
            this.menuItemExclude.Name = "menuItemExclude";
            this.menuItemExclude.Size = new System.Drawing.Size(158, 22);
            this.menuItemExclude.Text = "Exclude this word";
            this.menuItemExclude.Click += new System.EventHandler(this.menuItemExclude_Click);
            // 
            // menuItemSound
            // 
            this.menuItemSound.Name = "menuItemSound";
            this.menuItemSound.Size = new System.Drawing.Size(158, 22);
            this.menuItemSound.Text = "Sound the word";
            this.menuItemSound.Click += new System.EventHandler(this.menuItemSound_Click);
            // 
            // TestForm
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnStop;
            this.ClientSize = new System.Drawing.Size(816, 495);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "TestForm";
            this.Text = "Homework";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestForm_FormClosing);
            this.Load += new System.EventHandler(this.TestForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabHist.ResumeLayout(false);
            this.tabStat.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.tabCfg.ResumeLayout(false);
            this.tabCfg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cfgRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cfgVolume)).EndInit();
            this.tabAbout.ResumeLayout(false);
            this.menuExcludeWord.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One voice object serves every speech call; the sliders, the voice list and LoadRegistry
        /// all set properties on it, so a change applies to the next Speak.
        /// </summary>
        public SpeechLib.SpVoice m_Voice = new SpeechLib.SpVoice();

        protected Problem curProblem = null;
        protected List<Problem> AnsSet;
        /// <summary>
        /// Passed to SpellProblem.LoadStory at Start, edited through the Exclusions dialog and the
        /// error-list menu, and written to the registry on close.
        /// </summary>
        private string exclusionWords = "";
        /// <summary>
        /// Each type appears once per point of its ratio, so a uniform draw by index picks types in
        /// proportion to their ratios.
        /// </summary>
        private List<Type> problemTypes = new List<Type>();
        private CheckBox[] chkTestsAllow;
        private TextBox[] txtTestsParams;
        private DateTime timeStart;

        public TestForm()
        {
            InitializeComponent();
            // The order of both arrays is the layout of the 'checks' and 'params' registry values;
            // inserting or reordering a control here shifts every saved value onto a different
            // control. cfgSentence has no ratio box but still takes the sixth check slot.
            chkTestsAllow = new CheckBox[] { cfgIfAdd, cfgIfSub, cfgIfMult, cfgIfDiv, cfgIfSpell, cfgSentence };
            txtTestsParams = new TextBox[] { cfgAddRatio, cfgAddMin, cfgAddMax,
                cfgSubRatio, cfgSubMin, cfgSubMax, 
                cfgMultRatio, cfgMultMin, cfgMultMax, 
                cfgDivRatio, cfgDivMin, cfgDivMax,  
                cfgSpellRatio, cfgStoryFile
            };
        }


        private void LoadRegistry()
        {
            int i;
            // CreateSubKey opens the key or creates it empty, so a first run finds no values and
            // keeps the designer defaults.
            RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Homework");

            object obj = key.GetValue("Voice");
            // The index must fall inside the list filled by TestForm_Load, so a saved -1 is
            // ignored. The list was filled in GetVoices order, so the same index picks the
            // matching voice token.
            if (null != obj && int.TryParse(obj.ToString(), out i) && i >= 0 && i < cfgVoiceList.Items.Count)
            {
                cfgVoiceList.SelectedIndex = i;
                m_Voice.Voice = m_Voice.GetVoices("", "").Item(i);
            }

            obj = key.GetValue("Volume");
            if (null != obj && int.TryParse(obj.ToString(), out i))
                cfgVolume.Value = m_Voice.Volume = i;

            obj = key.GetValue("Rate");
            if (null != obj && int.TryParse(obj.ToString(), out i))
                cfgRate.Value = m_Voice.Rate = i;

            if (null != (obj = key.GetValue("params")))
            {
                // Values were saved with a trailing ';', so Split yields one extra empty element;
                // the Math.Min bound stops at the 14 boxes and drops the surplus, while fewer
                // saved fields fill only the leading boxes.
                string[] aParams = obj.ToString().Split(new char[] { ';' });
                for (int j = 0; j < Math.Min(aParams.Length, txtTestsParams.Length); j++)
                    txtTestsParams[j].Text = aParams[j];
            }

            // Empty story path defaults to story.txt beside the executable, on a first run too.
            if (cfgStoryFile.Text.Length == 0)
                cfgStoryFile.Text = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName + "\\story.txt";

            if (null != (obj = key.GetValue("exclusions")))
                exclusionWords = obj.ToString();

            if (null != (obj = key.GetValue("checks")))
            {
                string[] aParams = obj.ToString().Split(new char[] { ';' });
                for (int j = 0; j < Math.Min(aParams.Length, chkTestsAllow.Length); j++)
                {
                    bool b;
                    // Values are written by bool.ToString() as True or False; an entry that fails
                    // to parse leaves its box unchanged.
                    if (bool.TryParse(aParams[j], out b))
                        chkTestsAllow[j].Checked = b;
                }
            }
            key.Close();
        }

        private void TestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Creates the key if it is missing.
            RegistryKey rs = Registry.CurrentUser.OpenSubKey("Software",true).CreateSubKey("Homework");
            // SelectedIndex is -1 when no voice is chosen; LoadRegistry rejects that value on the
            // next run.
            rs.SetValue("Voice", cfgVoiceList.SelectedIndex.ToString());
            rs.SetValue("Volume", cfgVolume.Value.ToString());
            rs.SetValue("Rate", cfgRate.Value.ToString());
            StringBuilder b = new StringBuilder();
            foreach (TextBox t in txtTestsParams)
                b.Append(t.Text).Append(';');
            rs.SetValue("params", b.ToString());
            // Empties the builder so the checks string does not carry the params text.
            b.Remove(0, b.Length);
            foreach (CheckBox c in chkTestsAllow)
                b.Append(c.Checked).Append(';');
            rs.SetValue("checks", b.ToString());
            rs.SetValue("exclusions", exclusionWords);
            rs.Close();
        }

        private void TestForm_Load(object sender, EventArgs e)
        {
            foreach (SpeechLib.SpObjectToken voice in m_Voice.GetVoices("", ""))
            {
                cfgVoiceList.Items.Add(voice.GetDescription(0));
            }

            // Must follow filling the voice list, because LoadRegistry checks the saved index
            // against Items.Count. Setting SelectedIndex there also raises
            // cfgVoiceList_SelectedIndexChanged.
            LoadRegistry();
            // Puts a fixed HTML page into the About tab.
            AboutBrowser.DocumentText = @"<body style='background-color:silver'>
	If you opened this tab it means that either you are just getting familiar 
	with the testing software or you really like it and want to make a donation.<br/>
	If you are just getting familiar, please feel free to visit my homepage at
	<a target=ppp href='http://author-homepage.example'>http://author-homepage.example</a>.</br>
	Over there you can find some documentation about the Homework package and see some of the 
	other fun projects I'm working with at my spare time.<br/>
	On the other hand if you think this program was helpfull to you and your child, feel free 
	to click the button below and donate any amount of money you feel appropriate, so I can keep 
	improving this program. <br/>
	<br/><center>
		<a target=ppp href='https://www.paypal.com/us/cgi-bin/webscr?business=donations@author-homepage.example&cmd=_xclick&item_name=Some item&currency_code=USD'>
			<img src='http://www.paypal.com/en_US/i/btn/x-click-butcc-donate.gif'/>
		</a>
	</center><br/>
	Currently I'm thinking to implement following new features:<br/>
	<ul><li>Support multiple test configurations. For example I want to time my kids on the math 
		tests, repeat all the word spelling for a current week, and do 30 other words as 3 
		different tests.
		<li>Keep track of statistics separate for different types of tests.
		<li>Add context sensitive help to make software easier to use.
		<li>Add other types of tests such as logical (greater then, less then), 
			time math (what is 7:45PM + 40 min)...
	</ul>
	</body>
			";
        }

        private void cfgVolume_Scroll(object sender, EventArgs e)
        {
            m_Voice.Volume = cfgVolume.Value;
        }

        private void cfgRate_Scroll(object sender, EventArgs e)
        {
            m_Voice.Rate = cfgRate.Value;
        }

        private void cfgVoiceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picks the token at the same position, relying on the list having been filled in
            // GetVoices order.
            m_Voice.Voice = m_Voice.GetVoices("", "").Item(cfgVoiceList.SelectedIndex);
        }

        private void cfgMoreFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = "Select story file";
            openFileDialog1.Filter = "Text Files (*.txt)|*.txt|All files (*.*)|*.*";
            // Opens the dialog at the current path; the box changes only when the user presses OK.
            openFileDialog1.FileName = cfgStoryFile.Text;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                cfgStoryFile.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// Adds tp to the pool once per ratio point, but only when its box is checked. Unparsable
        /// text counts as 20, and zero or negative adds nothing. Example: with only spelling at 10
        /// and addition at 20 checked, the pool has 30 entries and spelling is drawn about one time
        /// in three.
        /// </summary>
        private void addProblemType(TextBox ratio, CheckBox ifOn, Type tp)
        {
            int iRatio;
            if (!ifOn.Checked)
                return;
            if (!int.TryParse(ratio.Text, out iRatio))
                iRatio = 20;
            while (iRatio-- > 0)
                problemTypes.Add(tp);
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                // Every generator is set up before any state changes. An exception here leaves the
                // previous pool and lists untouched and returns.
                SpellProblem.LoadStory(cfgStoryFile.Text,exclusionWords,cfgSentence.Checked);
                AdditionProblem.init(cfgAddMin.Text, cfgAddMax.Text);
                SubstractionProblem.init(cfgSubMin.Text, cfgSubMax.Text);
                MultiplicationProblem.init(cfgMultMin.Text, cfgMultMax.Text);
                DivisionProblem.init(cfgDivMin.Text, cfgDivMax.Text);
            }
            catch (Exception ex)
            {
                tabControl.SelectTab("tabCfg");
                MessageBox.Show("There seems to be a problem with configuration.\nPlease double check entries and try again\n\n\n" + ex.Message);
                return;
            }

            // Rebuilt on each Start, so a pool that btnNext_Click shrank by removing spelling is
            // whole again.
            problemTypes.Clear();
            addProblemType(cfgSpellRatio, cfgIfSpell, typeof(SpellProblem));
            addProblemType(cfgAddRatio, cfgIfAdd, typeof(AdditionProblem));
            addProblemType(cfgSubRatio, cfgIfSub, typeof(SubstractionProblem));
            addProblemType(cfgMultRatio, cfgIfMult, typeof(MultiplicationProblem));
            addProblemType(cfgDivRatio, cfgIfDiv, typeof(DivisionProblem));

            txtAnswer.Text = "";
            lstHistory.Items.Clear();
            lstErrors.Items.Clear();
            // With curProblem cleared, the btnNext_Click call below skips checking and only draws
            // the first problem.
            curProblem = null;

            timeStart = DateTime.Now;
            tabControl.SelectTab("tabHist");
            // Enter now submits answers through Next; btnStop_Click switches it back to Start.
            this.AcceptButton = btnNext;
            btnStart.Enabled = false;
            btnNext.Enabled = true;
            btnStop.Enabled = true;
            btnNext_Click(null, null);
        }

        /// <summary>
        /// Only resets the buttons and shows the stats; the lists and curProblem stay until the
        /// next Start clears them.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            btnStart.Enabled = true;
            btnNext.Enabled = false;
            btnStop.Enabled = false;
            this.AcceptButton = btnStart;
            tabControl.SelectTab("tabStat");
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // The trimmed text is written back, so the length test and check both see the text
            // shown on screen.
            txtAnswer.Text = txtAnswer.Text.Trim();
            txtAnswer.Focus();
            // An empty answer repeats the prompt aloud, without checking or drawing a new problem.
            if (curProblem != null && txtAnswer.Text.Length == 0)
            {
                m_Voice.Speak(curProblem.speek(), SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
                return;
            }

            if (curProblem != null)
            {
                ListViewItem item;
                // The row number is one past the current count, so rows run 1, 2, 3 in the order
                // they were answered.
                int num = lstHistory.Items.Count + 1;
                // check runs before the row is built, so that solution and isOk reflect the typed
                // answer.
                curProblem.check(txtAnswer.Text);
                item = new ListViewItem(new string[] 
                    {   num.ToString(), 
                        curProblem.ToString(), 
                        curProblem.solution});
                item.Tag = curProblem;
                lstHistory.Items.Add(item);
                lstHistory.Items[lstHistory.Items.Count - 1].EnsureVisible();
                // A ListViewItem can belong to only one ListView, so the error list gets a copy.
                if (!curProblem.isOk())
                    lstErrors.Items.Add((ListViewItem)item.Clone());
            }

            statTotal.Text = lstHistory.Items.Count.ToString();
            statErrors.Text = lstErrors.Items.Count.ToString();
            if (lstHistory.Items.Count > 0)
            {
                // The cast applies to TotalSeconds before the division, so this is whole-second
                // integer division: 95 seconds over 10 answers shows 9.
                int avg = (int)DateTime.Now.Subtract(timeStart).TotalSeconds / lstHistory.Items.Count;
                statAvg.Text = avg.ToString();

                // The error share is truncated before it is subtracted, which rounds the success
                // ratio up: 3 errors in 7 gives 300/7 = 42, shown as 58.
                avg = 100 - (lstErrors.Items.Count * 100) / lstHistory.Items.Count;
                statRatio.Text = avg.ToString();
            }

            int nextIndex = Problem.rand.Next(0, problemTypes.Count);
            // Types are built with their parameterless constructor, so any type added to the pool
            // needs one.
            curProblem = (Problem)Activator.CreateInstance(problemTypes[nextIndex]);

            // Once every spelling word is done, spelling leaves the pool for the rest of the test:
            // the test stops if no other type is left, else it goes on with the others.
            if (curProblem.err != 0 && curProblem is SpellProblem)
            {
                problemTypes.RemoveAll(t => t == typeof(SpellProblem));
                if (problemTypes.Count == 0)
                {
                    btnStop_Click(null, null);
                    return;
                }
                // The redraw uses the reduced pool, so it cannot yield another spelling problem.
                curProblem = (Problem)Activator.CreateInstance(problemTypes[Problem.rand.Next(0, problemTypes.Count)]);
            }

            ProblemDef.Text = curProblem.show();
            // Cuts off any prompt still being spoken asynchronously before the new one is read.
            m_Voice.Skip("Sentence", 9999);
            // Non-math problems are always spoken; math problems are spoken only when
            // chkMathSpeech is checked.
            if (!(curProblem is MathProblem) || chkMathSpeech.Checked)
                m_Voice.Speak(curProblem.speek(), SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);

            txtAnswer.Text = "";
        }

        private void lstErrors_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem item = lstErrors.GetItemAt(e.X, e.Y);
            // The menu opens only on a right-click over a row whose tag is a spelling problem.
            if (item == null || e.Button != MouseButtons.Right || item.Tag == null || !(item.Tag is SpellProblem))
                return;
            menuExcludeWord.Show(lstErrors, e.Location);
        }

        private void menuItemExclude_Click(object sender, EventArgs e)
        {
            // Works on every selected row, not only the one under the pointer. A new exclusion
            // reaches the word list only at the next Start, when LoadStory receives
            // exclusionWords.
            foreach (ListViewItem item in lstErrors.SelectedItems)
            {
                Problem sp = (Problem)item.Tag;
                // The test is a substring match on the whole exclusion string, so a word contained
                // in an already excluded word is not added again. The stored text is the word
                // itself, separated by ';'.
                if (sp is SpellProblem && exclusionWords.IndexOf(sp.solution) < 0)
                    exclusionWords += ";" + sp.solution;
            }
        }

        private void btnExcl_Click(object sender, EventArgs e)
        {
            // The dialog receives the current ';'-joined string. exclWords is read back after the
            // dialog closes, whichever button closed it.
            Homework.Exclusions exclDialog = new Homework.Exclusions(exclusionWords);
            exclDialog.ShowDialog(this);
            exclusionWords = exclDialog.exclWords;
        }

        private void menuItemSound_Click(object sender, EventArgs e)
        {
            // Also wired to the error list's DoubleClick. Words already excluded stay silent,
            // found by the same substring test that menuItemExclude_Click uses.
            foreach (ListViewItem item in lstErrors.SelectedItems)
                if ((item.Tag is SpellProblem) && exclusionWords.IndexOf(((SpellProblem)item.Tag).solution) < 0)
                    m_Voice.Speak(((SpellProblem)item.Tag).speek(), SpeechLib.SpeechVoiceSpeakFlags.SVSFlagsAsync);
        }
    }
}
