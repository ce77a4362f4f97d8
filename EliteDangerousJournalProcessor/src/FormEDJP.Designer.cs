namespace EliteDangerousJournalProcessor
{
    partial class FormEDJP
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnConfig = new Button();
            btnCore = new Button();
            lblStatus = new Label();
            btnTest = new Button();
            btnBoxelExplorer = new Button();
            gboxEDJP = new GroupBox();
            txtShipName = new TextBox();
            txtOutput = new TextBox();
            lblCmdr = new Label();
            txtCmdr = new TextBox();
            lblSystem = new Label();
            txtSystem = new TextBox();
            btnCopySystem = new Button();
            btnCopySystemNoN2 = new Button();
            gboxBoxelTools = new GroupBox();
            btnBoxelSurvey = new Button();
            gboxELW = new GroupBox();
            btnELWRarity = new Button();
            btnELWList = new Button();
            gboxExplorationData = new GroupBox();
            btnWipeData = new Button();
            btnShowDataValue = new Button();
            lblVersion = new Label();
            gboxRouteHelper = new GroupBox();
            btnDistanceCompare = new Button();
            btnMakeMap = new Button();
            btnNeutronRoute = new Button();
            btnOptimizeRoute = new Button();
            btnMakeRoute = new Button();
            btnFollowRoute = new Button();
            gboxCurrent = new GroupBox();
            btnCopyAllSys = new Button();
            btnIncrementBoxel = new Button();
            btnWaypointNext = new Button();
            btnWaypointBack = new Button();
            btnSysClipboardClear = new Button();
            btnSysClipboardNext = new Button();
            btnSysClipboardBack = new Button();
            btnSysClipboardCopy = new Button();
            lblSysClipboard = new Label();
            txtSysClipboard = new TextBox();
            btnCopyWaypoint = new Button();
            btnStopRouting = new Button();
            txtMode = new TextBox();
            lblMode = new Label();
            lnkUpdate = new LinkLabel();
            gboxTools = new GroupBox();
            btnVscToRoute = new Button();
            btnCAPI = new Button();
            btnCoordsBoxel = new Button();
            btnID64Convert = new Button();
            btnBulkLookup = new Button();
            gboxReference = new GroupBox();
            button1 = new Button();
            gboxFindNearest = new GroupBox();
            btnNearestCarrier = new Button();
            btnFindGECPOI = new Button();
            gboxSysClipboard = new GroupBox();
            btnImportSystems = new Button();
            lnkDonate = new LinkLabel();
            gboxEDJP.SuspendLayout();
            gboxBoxelTools.SuspendLayout();
            gboxELW.SuspendLayout();
            gboxExplorationData.SuspendLayout();
            gboxRouteHelper.SuspendLayout();
            gboxCurrent.SuspendLayout();
            gboxTools.SuspendLayout();
            gboxReference.SuspendLayout();
            gboxFindNearest.SuspendLayout();
            gboxSysClipboard.SuspendLayout();
            SuspendLayout();
            // 
            // btnConfig
            // 
            btnConfig.Location = new Point(201, 30);
            btnConfig.Margin = new Padding(6, 3, 6, 3);
            btnConfig.Name = "btnConfig";
            btnConfig.Size = new Size(120, 48);
            btnConfig.TabIndex = 0;
            btnConfig.Text = "Config";
            btnConfig.UseVisualStyleBackColor = true;
            btnConfig.Click += btnConfig_Click;
            // 
            // btnCore
            // 
            btnCore.Location = new Point(9, 30);
            btnCore.Margin = new Padding(6, 3, 6, 3);
            btnCore.Name = "btnCore";
            btnCore.Size = new Size(180, 48);
            btnCore.TabIndex = 1;
            btnCore.Text = "Start";
            btnCore.UseVisualStyleBackColor = true;
            btnCore.Click += btnCore_Click;
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Location = new Point(9, 81);
            lblStatus.Margin = new Padding(6, 0, 6, 0);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(73, 25);
            lblStatus.TabIndex = 2;
            lblStatus.Text = "Starting";
            // 
            // btnTest
            // 
            btnTest.Enabled = false;
            btnTest.Location = new Point(163, 31);
            btnTest.Margin = new Padding(6, 3, 6, 3);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(97, 37);
            btnTest.TabIndex = 3;
            btnTest.Text = "Test";
            btnTest.UseVisualStyleBackColor = true;
            btnTest.Visible = false;
            btnTest.Click += btnTest_Click;
            // 
            // btnBoxelExplorer
            // 
            btnBoxelExplorer.Location = new Point(12, 28);
            btnBoxelExplorer.Margin = new Padding(6, 3, 6, 3);
            btnBoxelExplorer.Name = "btnBoxelExplorer";
            btnBoxelExplorer.Size = new Size(144, 48);
            btnBoxelExplorer.TabIndex = 4;
            btnBoxelExplorer.Text = "Boxel Explorer";
            btnBoxelExplorer.UseVisualStyleBackColor = true;
            btnBoxelExplorer.Click += btnBoxelExplorer_Click;
            // 
            // gboxEDJP
            // 
            gboxEDJP.BackColor = SystemColors.Control;
            gboxEDJP.Controls.Add(txtShipName);
            gboxEDJP.Controls.Add(txtOutput);
            gboxEDJP.Controls.Add(btnConfig);
            gboxEDJP.Controls.Add(btnCore);
            gboxEDJP.Controls.Add(lblStatus);
            gboxEDJP.Controls.Add(lblCmdr);
            gboxEDJP.Controls.Add(txtCmdr);
            gboxEDJP.Controls.Add(lblSystem);
            gboxEDJP.Controls.Add(txtSystem);
            gboxEDJP.Controls.Add(btnCopySystem);
            gboxEDJP.Controls.Add(btnCopySystemNoN2);
            gboxEDJP.Location = new Point(22, 20);
            gboxEDJP.Margin = new Padding(6, 3, 6, 3);
            gboxEDJP.Name = "gboxEDJP";
            gboxEDJP.Padding = new Padding(6, 3, 6, 3);
            gboxEDJP.Size = new Size(981, 334);
            gboxEDJP.TabIndex = 5;
            gboxEDJP.TabStop = false;
            gboxEDJP.Text = "EDJP";
            // 
            // txtShipName
            // 
            txtShipName.Location = new Point(694, 18);
            txtShipName.Margin = new Padding(4);
            txtShipName.Name = "txtShipName";
            txtShipName.ReadOnly = true;
            txtShipName.Size = new Size(184, 31);
            txtShipName.TabIndex = 8;
            // 
            // txtOutput
            // 
            txtOutput.BackColor = SystemColors.Window;
            txtOutput.Location = new Point(14, 106);
            txtOutput.Margin = new Padding(6, 3, 6, 3);
            txtOutput.Multiline = true;
            txtOutput.Name = "txtOutput";
            txtOutput.ReadOnly = true;
            txtOutput.ScrollBars = ScrollBars.Vertical;
            txtOutput.Size = new Size(954, 220);
            txtOutput.TabIndex = 7;
            txtOutput.TabStop = false;
            txtOutput.WordWrap = false;
            // 
            // lblCmdr
            // 
            lblCmdr.AutoSize = true;
            lblCmdr.Location = new Point(358, 27);
            lblCmdr.Margin = new Padding(4, 0, 4, 0);
            lblCmdr.Name = "lblCmdr";
            lblCmdr.Size = new Size(115, 25);
            lblCmdr.TabIndex = 0;
            lblCmdr.Text = "Commander:";
            // 
            // txtCmdr
            // 
            txtCmdr.Location = new Point(483, 18);
            txtCmdr.Margin = new Padding(4);
            txtCmdr.Name = "txtCmdr";
            txtCmdr.ReadOnly = true;
            txtCmdr.Size = new Size(200, 31);
            txtCmdr.TabIndex = 2;
            // 
            // lblSystem
            // 
            lblSystem.AutoSize = true;
            lblSystem.Location = new Point(402, 68);
            lblSystem.Margin = new Padding(4, 0, 4, 0);
            lblSystem.Name = "lblSystem";
            lblSystem.Size = new Size(73, 25);
            lblSystem.TabIndex = 1;
            lblSystem.Text = "System:";
            // 
            // txtSystem
            // 
            txtSystem.Location = new Point(483, 63);
            txtSystem.Margin = new Padding(4);
            txtSystem.Name = "txtSystem";
            txtSystem.ReadOnly = true;
            txtSystem.Size = new Size(396, 31);
            txtSystem.TabIndex = 3;
            // 
            // btnCopySystem
            // 
            btnCopySystem.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnCopySystem.Location = new Point(891, 63);
            btnCopySystem.Margin = new Padding(4);
            btnCopySystem.Name = "btnCopySystem";
            btnCopySystem.Size = new Size(34, 34);
            btnCopySystem.TabIndex = 4;
            btnCopySystem.Text = "🗐";
            btnCopySystem.UseVisualStyleBackColor = true;
            btnCopySystem.Click += btnCopySystem_Click;
            // 
            // btnCopySystemNoN2
            // 
            btnCopySystemNoN2.Font = new Font("Segoe UI", 9F, FontStyle.Underline);
            btnCopySystemNoN2.Location = new Point(933, 63);
            btnCopySystemNoN2.Margin = new Padding(4);
            btnCopySystemNoN2.Name = "btnCopySystemNoN2";
            btnCopySystemNoN2.Size = new Size(34, 34);
            btnCopySystemNoN2.TabIndex = 5;
            btnCopySystemNoN2.Text = "🗐";
            btnCopySystemNoN2.UseVisualStyleBackColor = true;
            btnCopySystemNoN2.Click += btnCopySystemNoN2_Click;
            // 
            // gboxBoxelTools
            // 
            gboxBoxelTools.BackColor = SystemColors.Control;
            gboxBoxelTools.Controls.Add(btnBoxelSurvey);
            gboxBoxelTools.Controls.Add(btnBoxelExplorer);
            gboxBoxelTools.Location = new Point(22, 502);
            gboxBoxelTools.Margin = new Padding(4);
            gboxBoxelTools.Name = "gboxBoxelTools";
            gboxBoxelTools.Padding = new Padding(6, 3, 6, 3);
            gboxBoxelTools.Size = new Size(321, 90);
            gboxBoxelTools.TabIndex = 6;
            gboxBoxelTools.TabStop = false;
            gboxBoxelTools.Text = "Boxel Tools";
            // 
            // btnBoxelSurvey
            // 
            btnBoxelSurvey.Location = new Point(165, 28);
            btnBoxelSurvey.Margin = new Padding(6, 3, 6, 3);
            btnBoxelSurvey.Name = "btnBoxelSurvey";
            btnBoxelSurvey.Size = new Size(144, 48);
            btnBoxelSurvey.TabIndex = 7;
            btnBoxelSurvey.Text = "Boxel Survey";
            btnBoxelSurvey.UseVisualStyleBackColor = true;
            btnBoxelSurvey.Click += btnBoxelSurvey_Click;
            // 
            // gboxELW
            // 
            gboxELW.BackColor = SystemColors.Control;
            gboxELW.Controls.Add(btnELWRarity);
            gboxELW.Controls.Add(btnELWList);
            gboxELW.Font = new Font("Segoe UI", 9F);
            gboxELW.Location = new Point(682, 502);
            gboxELW.Margin = new Padding(4);
            gboxELW.Name = "gboxELW";
            gboxELW.Padding = new Padding(6, 3, 6, 3);
            gboxELW.Size = new Size(321, 90);
            gboxELW.TabIndex = 7;
            gboxELW.TabStop = false;
            gboxELW.Text = "Earth-Like Worlds";
            // 
            // btnELWRarity
            // 
            btnELWRarity.Location = new Point(164, 28);
            btnELWRarity.Margin = new Padding(4);
            btnELWRarity.Name = "btnELWRarity";
            btnELWRarity.Size = new Size(144, 48);
            btnELWRarity.TabIndex = 8;
            btnELWRarity.Text = "Rarity Checker";
            btnELWRarity.UseVisualStyleBackColor = true;
            btnELWRarity.Click += btnELWRarity_Click;
            // 
            // btnELWList
            // 
            btnELWList.Location = new Point(10, 32);
            btnELWList.Margin = new Padding(4);
            btnELWList.Name = "btnELWList";
            btnELWList.Size = new Size(144, 48);
            btnELWList.TabIndex = 8;
            btnELWList.Text = "ELW List";
            btnELWList.UseVisualStyleBackColor = true;
            btnELWList.Click += btnELWList_Click;
            // 
            // gboxExplorationData
            // 
            gboxExplorationData.Controls.Add(btnWipeData);
            gboxExplorationData.Controls.Add(btnShowDataValue);
            gboxExplorationData.Location = new Point(352, 603);
            gboxExplorationData.Margin = new Padding(4);
            gboxExplorationData.Name = "gboxExplorationData";
            gboxExplorationData.Padding = new Padding(4);
            gboxExplorationData.Size = new Size(321, 90);
            gboxExplorationData.TabIndex = 8;
            gboxExplorationData.TabStop = false;
            gboxExplorationData.Text = "Exploration Value Data";
            // 
            // btnWipeData
            // 
            btnWipeData.Location = new Point(164, 33);
            btnWipeData.Margin = new Padding(4);
            btnWipeData.Name = "btnWipeData";
            btnWipeData.Size = new Size(144, 48);
            btnWipeData.TabIndex = 9;
            btnWipeData.Text = "Wipe Data";
            btnWipeData.UseVisualStyleBackColor = true;
            btnWipeData.Click += btnWipeData_Click;
            // 
            // btnShowDataValue
            // 
            btnShowDataValue.Location = new Point(9, 33);
            btnShowDataValue.Margin = new Padding(4);
            btnShowDataValue.Name = "btnShowDataValue";
            btnShowDataValue.Size = new Size(144, 48);
            btnShowDataValue.TabIndex = 9;
            btnShowDataValue.Text = "Current Value";
            btnShowDataValue.UseVisualStyleBackColor = true;
            btnShowDataValue.Click += btnShowDataValue_Click;
            // 
            // lblVersion
            // 
            lblVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(15, 935);
            lblVersion.Margin = new Padding(4, 0, 4, 0);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(21, 25);
            lblVersion.TabIndex = 9;
            lblVersion.Text = "v";
            // 
            // gboxRouteHelper
            // 
            gboxRouteHelper.Controls.Add(btnDistanceCompare);
            gboxRouteHelper.Controls.Add(btnMakeMap);
            gboxRouteHelper.Controls.Add(btnNeutronRoute);
            gboxRouteHelper.Controls.Add(btnOptimizeRoute);
            gboxRouteHelper.Controls.Add(btnMakeRoute);
            gboxRouteHelper.Controls.Add(btnFollowRoute);
            gboxRouteHelper.Location = new Point(22, 702);
            gboxRouteHelper.Margin = new Padding(4);
            gboxRouteHelper.Name = "gboxRouteHelper";
            gboxRouteHelper.Padding = new Padding(4);
            gboxRouteHelper.Size = new Size(474, 156);
            gboxRouteHelper.TabIndex = 10;
            gboxRouteHelper.TabStop = false;
            gboxRouteHelper.Text = "Route Helper";
            // 
            // btnDistanceCompare
            // 
            btnDistanceCompare.Location = new Point(320, 92);
            btnDistanceCompare.Margin = new Padding(4);
            btnDistanceCompare.Name = "btnDistanceCompare";
            btnDistanceCompare.Size = new Size(144, 48);
            btnDistanceCompare.TabIndex = 2;
            btnDistanceCompare.Text = "Distances";
            btnDistanceCompare.UseVisualStyleBackColor = true;
            btnDistanceCompare.Click += btnDistanceCompare_Click;
            // 
            // btnMakeMap
            // 
            btnMakeMap.Location = new Point(320, 33);
            btnMakeMap.Margin = new Padding(4);
            btnMakeMap.Name = "btnMakeMap";
            btnMakeMap.Size = new Size(144, 48);
            btnMakeMap.TabIndex = 2;
            btnMakeMap.Text = "Make A Map";
            btnMakeMap.UseVisualStyleBackColor = true;
            btnMakeMap.Click += btnMakeMap_Click;
            // 
            // btnNeutronRoute
            // 
            btnNeutronRoute.Location = new Point(166, 92);
            btnNeutronRoute.Margin = new Padding(4);
            btnNeutronRoute.Name = "btnNeutronRoute";
            btnNeutronRoute.Size = new Size(144, 48);
            btnNeutronRoute.TabIndex = 3;
            btnNeutronRoute.Text = "Neutron Route";
            btnNeutronRoute.UseVisualStyleBackColor = true;
            btnNeutronRoute.Click += btnNeutronRoute_Click;
            // 
            // btnOptimizeRoute
            // 
            btnOptimizeRoute.Location = new Point(14, 92);
            btnOptimizeRoute.Margin = new Padding(4);
            btnOptimizeRoute.Name = "btnOptimizeRoute";
            btnOptimizeRoute.Size = new Size(144, 48);
            btnOptimizeRoute.TabIndex = 2;
            btnOptimizeRoute.Text = "Optimize";
            btnOptimizeRoute.UseVisualStyleBackColor = true;
            btnOptimizeRoute.Click += btnOptimizeRoute_Click;
            // 
            // btnMakeRoute
            // 
            btnMakeRoute.Location = new Point(166, 33);
            btnMakeRoute.Margin = new Padding(4);
            btnMakeRoute.Name = "btnMakeRoute";
            btnMakeRoute.Size = new Size(144, 48);
            btnMakeRoute.TabIndex = 1;
            btnMakeRoute.Text = "Make Route";
            btnMakeRoute.UseVisualStyleBackColor = true;
            btnMakeRoute.Click += btnMakeRoute_Click;
            // 
            // btnFollowRoute
            // 
            btnFollowRoute.Location = new Point(14, 33);
            btnFollowRoute.Margin = new Padding(4);
            btnFollowRoute.Name = "btnFollowRoute";
            btnFollowRoute.Size = new Size(144, 48);
            btnFollowRoute.TabIndex = 0;
            btnFollowRoute.Text = "Follow Route";
            btnFollowRoute.UseVisualStyleBackColor = true;
            btnFollowRoute.Click += btnFollowRoute_Click;
            // 
            // gboxCurrent
            // 
            gboxCurrent.Controls.Add(btnCopyAllSys);
            gboxCurrent.Controls.Add(btnIncrementBoxel);
            gboxCurrent.Controls.Add(btnWaypointNext);
            gboxCurrent.Controls.Add(btnWaypointBack);
            gboxCurrent.Controls.Add(btnSysClipboardClear);
            gboxCurrent.Controls.Add(btnSysClipboardNext);
            gboxCurrent.Controls.Add(btnSysClipboardBack);
            gboxCurrent.Controls.Add(btnSysClipboardCopy);
            gboxCurrent.Controls.Add(lblSysClipboard);
            gboxCurrent.Controls.Add(txtSysClipboard);
            gboxCurrent.Controls.Add(btnCopyWaypoint);
            gboxCurrent.Controls.Add(btnStopRouting);
            gboxCurrent.Controls.Add(txtMode);
            gboxCurrent.Controls.Add(lblMode);
            gboxCurrent.Font = new Font("Segoe UI", 9F);
            gboxCurrent.Location = new Point(22, 362);
            gboxCurrent.Margin = new Padding(4);
            gboxCurrent.Name = "gboxCurrent";
            gboxCurrent.Padding = new Padding(4);
            gboxCurrent.Size = new Size(981, 132);
            gboxCurrent.TabIndex = 11;
            gboxCurrent.TabStop = false;
            gboxCurrent.Text = "Routing and Clipboard";
            // 
            // btnCopyAllSys
            // 
            btnCopyAllSys.Location = new Point(886, 78);
            btnCopyAllSys.Margin = new Padding(4);
            btnCopyAllSys.Name = "btnCopyAllSys";
            btnCopyAllSys.Size = new Size(34, 34);
            btnCopyAllSys.TabIndex = 17;
            btnCopyAllSys.Text = "⌸";
            btnCopyAllSys.UseVisualStyleBackColor = true;
            btnCopyAllSys.Click += btnCopyAllSys_Click;
            // 
            // btnIncrementBoxel
            // 
            btnIncrementBoxel.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnIncrementBoxel.Location = new Point(886, 36);
            btnIncrementBoxel.Margin = new Padding(4);
            btnIncrementBoxel.Name = "btnIncrementBoxel";
            btnIncrementBoxel.Size = new Size(34, 34);
            btnIncrementBoxel.TabIndex = 20;
            btnIncrementBoxel.Text = "↪\uFE0E";
            btnIncrementBoxel.UseVisualStyleBackColor = true;
            btnIncrementBoxel.Click += btnIncrementBoxel_Click;
            // 
            // btnWaypointNext
            // 
            btnWaypointNext.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnWaypointNext.Location = new Point(843, 36);
            btnWaypointNext.Margin = new Padding(4);
            btnWaypointNext.Name = "btnWaypointNext";
            btnWaypointNext.Size = new Size(34, 34);
            btnWaypointNext.TabIndex = 19;
            btnWaypointNext.Text = "▶";
            btnWaypointNext.UseVisualStyleBackColor = true;
            btnWaypointNext.Click += btnWaypointNext_ClickAsync;
            // 
            // btnWaypointBack
            // 
            btnWaypointBack.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnWaypointBack.Location = new Point(800, 36);
            btnWaypointBack.Margin = new Padding(4);
            btnWaypointBack.Name = "btnWaypointBack";
            btnWaypointBack.Size = new Size(34, 34);
            btnWaypointBack.TabIndex = 18;
            btnWaypointBack.Text = "◀";
            btnWaypointBack.UseVisualStyleBackColor = true;
            btnWaypointBack.Click += btnWaypointBack_ClickAsync;
            // 
            // btnSysClipboardClear
            // 
            btnSysClipboardClear.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnSysClipboardClear.Location = new Point(930, 78);
            btnSysClipboardClear.Margin = new Padding(4);
            btnSysClipboardClear.Name = "btnSysClipboardClear";
            btnSysClipboardClear.Size = new Size(34, 34);
            btnSysClipboardClear.TabIndex = 17;
            btnSysClipboardClear.Text = "❌";
            btnSysClipboardClear.UseVisualStyleBackColor = true;
            btnSysClipboardClear.Click += btnSysClipboardClear_Click;
            // 
            // btnSysClipboardNext
            // 
            btnSysClipboardNext.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnSysClipboardNext.Location = new Point(843, 78);
            btnSysClipboardNext.Margin = new Padding(4);
            btnSysClipboardNext.Name = "btnSysClipboardNext";
            btnSysClipboardNext.Size = new Size(34, 34);
            btnSysClipboardNext.TabIndex = 16;
            btnSysClipboardNext.Text = "▶";
            btnSysClipboardNext.UseVisualStyleBackColor = true;
            btnSysClipboardNext.Click += btnSysClipboardNext_Click;
            // 
            // btnSysClipboardBack
            // 
            btnSysClipboardBack.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnSysClipboardBack.Location = new Point(800, 78);
            btnSysClipboardBack.Margin = new Padding(4);
            btnSysClipboardBack.Name = "btnSysClipboardBack";
            btnSysClipboardBack.Size = new Size(34, 34);
            btnSysClipboardBack.TabIndex = 15;
            btnSysClipboardBack.Text = "◀";
            btnSysClipboardBack.UseVisualStyleBackColor = true;
            btnSysClipboardBack.Click += btnSysClipboardBack_Click;
            // 
            // btnSysClipboardCopy
            // 
            btnSysClipboardCopy.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnSysClipboardCopy.Location = new Point(756, 80);
            btnSysClipboardCopy.Margin = new Padding(4);
            btnSysClipboardCopy.Name = "btnSysClipboardCopy";
            btnSysClipboardCopy.Size = new Size(34, 34);
            btnSysClipboardCopy.TabIndex = 14;
            btnSysClipboardCopy.Text = "🗐";
            btnSysClipboardCopy.UseVisualStyleBackColor = true;
            btnSysClipboardCopy.Click += btnSysClipboardCopy_Click;
            // 
            // lblSysClipboard
            // 
            lblSysClipboard.AutoSize = true;
            lblSysClipboard.Location = new Point(14, 84);
            lblSysClipboard.Margin = new Padding(4, 0, 4, 0);
            lblSysClipboard.Name = "lblSysClipboard";
            lblSysClipboard.Size = new Size(156, 25);
            lblSysClipboard.TabIndex = 13;
            lblSysClipboard.Text = "System Clipboard:";
            // 
            // txtSysClipboard
            // 
            txtSysClipboard.Location = new Point(177, 80);
            txtSysClipboard.Margin = new Padding(4);
            txtSysClipboard.Name = "txtSysClipboard";
            txtSysClipboard.ReadOnly = true;
            txtSysClipboard.Size = new Size(568, 31);
            txtSysClipboard.TabIndex = 12;
            // 
            // btnCopyWaypoint
            // 
            btnCopyWaypoint.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnCopyWaypoint.Location = new Point(756, 36);
            btnCopyWaypoint.Margin = new Padding(4);
            btnCopyWaypoint.Name = "btnCopyWaypoint";
            btnCopyWaypoint.Size = new Size(34, 34);
            btnCopyWaypoint.TabIndex = 11;
            btnCopyWaypoint.Text = "🗐";
            btnCopyWaypoint.UseVisualStyleBackColor = true;
            btnCopyWaypoint.Click += btnCopyWaypoint_Click;
            // 
            // btnStopRouting
            // 
            btnStopRouting.Location = new Point(930, 36);
            btnStopRouting.Margin = new Padding(4);
            btnStopRouting.Name = "btnStopRouting";
            btnStopRouting.Size = new Size(34, 34);
            btnStopRouting.TabIndex = 10;
            btnStopRouting.Text = "◼\uFE0F";
            btnStopRouting.UseVisualStyleBackColor = true;
            btnStopRouting.Click += btnStopRouting_Click;
            // 
            // txtMode
            // 
            txtMode.Location = new Point(177, 36);
            txtMode.Margin = new Padding(4);
            txtMode.Name = "txtMode";
            txtMode.ReadOnly = true;
            txtMode.Size = new Size(568, 31);
            txtMode.TabIndex = 9;
            // 
            // lblMode
            // 
            lblMode.AutoSize = true;
            lblMode.Location = new Point(14, 40);
            lblMode.Margin = new Padding(4, 0, 4, 0);
            lblMode.Name = "lblMode";
            lblMode.Size = new Size(130, 25);
            lblMode.TabIndex = 8;
            lblMode.Text = "Routing Mode:";
            // 
            // lnkUpdate
            // 
            lnkUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lnkUpdate.AutoSize = true;
            lnkUpdate.Location = new Point(830, 913);
            lnkUpdate.Margin = new Padding(4, 0, 4, 0);
            lnkUpdate.Name = "lnkUpdate";
            lnkUpdate.Size = new Size(178, 25);
            lnkUpdate.TabIndex = 12;
            lnkUpdate.TabStop = true;
            lnkUpdate.Text = "**Update Available**";
            lnkUpdate.TextAlign = ContentAlignment.BottomRight;
            lnkUpdate.Visible = false;
            lnkUpdate.LinkClicked += lnkUpdate_LinkClicked;
            // 
            // gboxTools
            // 
            gboxTools.Controls.Add(btnVscToRoute);
            gboxTools.Controls.Add(btnCAPI);
            gboxTools.Controls.Add(btnCoordsBoxel);
            gboxTools.Controls.Add(btnID64Convert);
            gboxTools.Controls.Add(btnBulkLookup);
            gboxTools.Location = new Point(506, 702);
            gboxTools.Margin = new Padding(4);
            gboxTools.Name = "gboxTools";
            gboxTools.Padding = new Padding(4);
            gboxTools.Size = new Size(442, 202);
            gboxTools.TabIndex = 13;
            gboxTools.TabStop = false;
            gboxTools.Text = "Misc Tools";
            // 
            // btnVscToRoute
            // 
            btnVscToRoute.Location = new Point(14, 145);
            btnVscToRoute.Name = "btnVscToRoute";
            btnVscToRoute.Size = new Size(208, 46);
            btnVscToRoute.TabIndex = 4;
            btnVscToRoute.Text = "VSC -> Route";
            btnVscToRoute.UseVisualStyleBackColor = true;
            btnVscToRoute.Click += btnVscToRoute_Click;
            // 
            // btnCAPI
            // 
            btnCAPI.Location = new Point(230, 92);
            btnCAPI.Name = "btnCAPI";
            btnCAPI.Size = new Size(206, 46);
            btnCAPI.TabIndex = 3;
            btnCAPI.Text = "Download VSC";
            btnCAPI.UseVisualStyleBackColor = true;
            btnCAPI.Click += btnCAPI_Click;
            // 
            // btnCoordsBoxel
            // 
            btnCoordsBoxel.Location = new Point(230, 33);
            btnCoordsBoxel.Margin = new Padding(4);
            btnCoordsBoxel.Name = "btnCoordsBoxel";
            btnCoordsBoxel.Size = new Size(208, 48);
            btnCoordsBoxel.TabIndex = 2;
            btnCoordsBoxel.Text = "Coords -> Boxel";
            btnCoordsBoxel.UseVisualStyleBackColor = true;
            btnCoordsBoxel.Click += btnCoordsBoxel_Click;
            // 
            // btnID64Convert
            // 
            btnID64Convert.Location = new Point(14, 90);
            btnID64Convert.Margin = new Padding(4);
            btnID64Convert.Name = "btnID64Convert";
            btnID64Convert.Size = new Size(208, 48);
            btnID64Convert.TabIndex = 1;
            btnID64Convert.Text = "ID64 -> PG Name";
            btnID64Convert.UseVisualStyleBackColor = true;
            btnID64Convert.Click += btnID64Convert_Click;
            // 
            // btnBulkLookup
            // 
            btnBulkLookup.Location = new Point(14, 33);
            btnBulkLookup.Margin = new Padding(4);
            btnBulkLookup.Name = "btnBulkLookup";
            btnBulkLookup.Size = new Size(208, 48);
            btnBulkLookup.TabIndex = 0;
            btnBulkLookup.Text = "Bulk Coord Lookup";
            btnBulkLookup.UseVisualStyleBackColor = true;
            btnBulkLookup.Click += btnBulkLookup_Click;
            // 
            // gboxReference
            // 
            gboxReference.Controls.Add(button1);
            gboxReference.Controls.Add(btnTest);
            gboxReference.Location = new Point(682, 603);
            gboxReference.Margin = new Padding(4);
            gboxReference.Name = "gboxReference";
            gboxReference.Padding = new Padding(4);
            gboxReference.Size = new Size(321, 90);
            gboxReference.TabIndex = 14;
            gboxReference.TabStop = false;
            gboxReference.Text = "Reference System";
            // 
            // button1
            // 
            button1.Location = new Point(9, 33);
            button1.Margin = new Padding(4);
            button1.Name = "button1";
            button1.Size = new Size(144, 48);
            button1.TabIndex = 0;
            button1.Text = "Set Reference";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // gboxFindNearest
            // 
            gboxFindNearest.Controls.Add(btnNearestCarrier);
            gboxFindNearest.Controls.Add(btnFindGECPOI);
            gboxFindNearest.Location = new Point(22, 603);
            gboxFindNearest.Margin = new Padding(4);
            gboxFindNearest.Name = "gboxFindNearest";
            gboxFindNearest.Padding = new Padding(4);
            gboxFindNearest.Size = new Size(321, 90);
            gboxFindNearest.TabIndex = 15;
            gboxFindNearest.TabStop = false;
            gboxFindNearest.Text = "Find Nearest";
            // 
            // btnNearestCarrier
            // 
            btnNearestCarrier.Location = new Point(162, 27);
            btnNearestCarrier.Margin = new Padding(4);
            btnNearestCarrier.Name = "btnNearestCarrier";
            btnNearestCarrier.Size = new Size(144, 48);
            btnNearestCarrier.TabIndex = 17;
            btnNearestCarrier.Text = "Carrier";
            btnNearestCarrier.UseVisualStyleBackColor = true;
            btnNearestCarrier.Click += btnNearestCarrier_Click;
            // 
            // btnFindGECPOI
            // 
            btnFindGECPOI.Location = new Point(9, 27);
            btnFindGECPOI.Margin = new Padding(4);
            btnFindGECPOI.Name = "btnFindGECPOI";
            btnFindGECPOI.Size = new Size(144, 48);
            btnFindGECPOI.TabIndex = 2;
            btnFindGECPOI.Text = "GEC POI";
            btnFindGECPOI.UseVisualStyleBackColor = true;
            btnFindGECPOI.Click += btnFindGECPOI_Click;
            // 
            // gboxSysClipboard
            // 
            gboxSysClipboard.Controls.Add(btnImportSystems);
            gboxSysClipboard.Location = new Point(352, 502);
            gboxSysClipboard.Margin = new Padding(4);
            gboxSysClipboard.Name = "gboxSysClipboard";
            gboxSysClipboard.Padding = new Padding(4);
            gboxSysClipboard.Size = new Size(321, 90);
            gboxSysClipboard.TabIndex = 16;
            gboxSysClipboard.TabStop = false;
            gboxSysClipboard.Text = "System Clipboard";
            // 
            // btnImportSystems
            // 
            btnImportSystems.Location = new Point(9, 33);
            btnImportSystems.Margin = new Padding(4);
            btnImportSystems.Name = "btnImportSystems";
            btnImportSystems.Size = new Size(144, 48);
            btnImportSystems.TabIndex = 0;
            btnImportSystems.Text = "Import";
            btnImportSystems.UseVisualStyleBackColor = true;
            btnImportSystems.Click += btnImportSystems_Click;
            // 
            // lnkDonate
            // 
            lnkDonate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lnkDonate.AutoSize = true;
            lnkDonate.Location = new Point(936, 935);
            lnkDonate.Margin = new Padding(4, 0, 4, 0);
            lnkDonate.Name = "lnkDonate";
            lnkDonate.Size = new Size(70, 25);
            lnkDonate.TabIndex = 9;
            lnkDonate.TabStop = true;
            lnkDonate.Text = "Donate";
            lnkDonate.LinkClicked += lnkDonate_LinkClicked;
            // 
            // FormEDJP
            // 
            AutoScaleDimensions = new SizeF(144F, 144F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            ClientSize = new Size(1010, 970);
            Controls.Add(lnkDonate);
            Controls.Add(gboxSysClipboard);
            Controls.Add(gboxFindNearest);
            Controls.Add(gboxReference);
            Controls.Add(gboxTools);
            Controls.Add(lnkUpdate);
            Controls.Add(gboxCurrent);
            Controls.Add(gboxRouteHelper);
            Controls.Add(lblVersion);
            Controls.Add(gboxExplorationData);
            Controls.Add(gboxELW);
            Controls.Add(gboxBoxelTools);
            Controls.Add(gboxEDJP);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Margin = new Padding(6, 3, 6, 3);
            MaximizeBox = false;
            Name = "FormEDJP";
            Text = "Elite Dangerous Journal Processor";
            FormClosing += FormEDJP_FormClosing;
            Load += FormEDJP_Load;
            gboxEDJP.ResumeLayout(false);
            gboxEDJP.PerformLayout();
            gboxBoxelTools.ResumeLayout(false);
            gboxELW.ResumeLayout(false);
            gboxExplorationData.ResumeLayout(false);
            gboxRouteHelper.ResumeLayout(false);
            gboxCurrent.ResumeLayout(false);
            gboxCurrent.PerformLayout();
            gboxTools.ResumeLayout(false);
            gboxReference.ResumeLayout(false);
            gboxFindNearest.ResumeLayout(false);
            gboxSysClipboard.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private Button btnConfig;
        private Button btnCore;
        private Label lblStatus;
        private Button btnTest;
        private Button btnBoxelExplorer;
        private GroupBox gboxEDJP;
        private TextBox txtOutput;
        private GroupBox gboxBoxelTools;
        private Button btnBoxelSurvey;
        private GroupBox gboxELW;
        private Button btnELWRarity;
        private Button btnELWList;
        private GroupBox gboxExplorationData;
        private Button btnWipeData;
        private Button btnShowDataValue;
        private Label lblVersion;
        private GroupBox gboxRouteHelper;
        private Button btnFollowRoute;
        private Button btnMakeRoute;
        private GroupBox gboxCurrent;
        private Button btnCopySystemNoN2;
        private Button btnCopySystem;
        private TextBox txtSystem;
        private TextBox txtCmdr;
        private Label lblSystem;
        private Label lblCmdr;
        private Button btnStopRouting;
        private TextBox txtMode;
        private Label lblMode;
        private Button btnCopyWaypoint;
        private Button btnOptimizeRoute;
        private Button btnNeutronRoute;
        private LinkLabel lnkUpdate;
        private GroupBox gboxTools;
        private Button btnBulkLookup;
        private GroupBox gboxReference;
        private Button button1;
        private Button btnID64Convert;
        private GroupBox gboxFindNearest;
        private Button btnFindGECPOI;
        private Button btnWaypointNext;
        private Button btnWaypointBack;
        private Button btnSysClipboardClear;
        private Button btnSysClipboardNext;
        private Button btnSysClipboardBack;
        private Button btnSysClipboardCopy;
        private Label lblSysClipboard;
        private TextBox txtSysClipboard;
        private GroupBox gboxSysClipboard;
        private Button btnImportSystems;
        private TextBox txtShipName;
        private Button btnIncrementBoxel;
        private Button btnNearestCarrier;
        private Button btnCopyAllSys;
        private Button btnMakeMap;
        private LinkLabel lnkDonate;
        private Button btnDistanceCompare;
        private Button btnCoordsBoxel;
        private Button btnCAPI;
        private Button btnVscToRoute;
    }
}
