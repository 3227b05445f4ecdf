using System;
using System.Net.Sockets;
using System.Net;
using System.Drawing;
using System.IO;
using System.Threading;

using Sigma.Model.Utilities;
using BelnoLor.Common;
using Sigma.Model.Communications;
using Sigma.Model.Data;

using Microsoft.Win32;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using System.Windows.Forms;

namespace BelnoLor.Tools
{
    public class ToolsDeveloperPage : CommonView, Sigma.Model.Communications.INetworkNotification
    {
        private System.ComponentModel.IContainer components = null;

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIButton uibtnExit;
        private Renvaren.UIElements.UIButton uibtnShowMemoryUsage;
        private System.Windows.Forms.Timer tmrModalDialogTesting;
        private Renvaren.UIElements.UITabPanel myTabPanel;
        private Renvaren.UIElements.UITabPage MainTabPage;
        private Renvaren.UIElements.UITabPage tabpageMessageBox;
        private Renvaren.UIElements.UITabPage uiTabPageSql;
        private Renvaren.UIElements.UITabPage uiTabPageWifiTest;
        private Renvaren.UIElements.UITabPage uiTabOriole;
        private Renvaren.UIElements.UIButton uibtnMessageBoxShow;
        private Renvaren.UIElements.UIButton uibtnMessageBoxShowThenThreadClose;
        private Renvaren.UIElements.UIButton uibtnMessageBoxShowThenShowButton;
        private Renvaren.UIElements.UIButton uiButtonYesNoCancel;
        private Renvaren.UIElements.UITextBox uitxtBoxMsgBoxResult;
        private Renvaren.UIElements.UITextBoxButton uiTextBoxButton1;
        private Renvaren.UIElements.UIButton uibtnMsgBoxYesNo;
        private Renvaren.UIElements.UIButton uiButtonCheckIfRecordExist;
        private Renvaren.UIElements.UIButton uibtnMsgBoxTwice;
        private Renvaren.UIElements.UIButton uiButtonModalShowDialog;
        private Renvaren.UIElements.UIButton uibtnFactoryCal;
        private Renvaren.UIElements.UIButton uiBtnServerStop;
        private Renvaren.UIElements.UIButton uiButtonStartServer;
        private Renvaren.UIElements.UIButton uiButtonStartOrioleThread;
        private Renvaren.UIElements.UITextBox uiTextBoxOrioleResponse;
        private Renvaren.UIElements.UITextBoxButton uiTextBoxButton2;
        private Renvaren.UIElements.UIButton uiButtonCallClose;
        private Renvaren.UIElements.UIButton uiButtonBTStart;
        private Renvaren.UIElements.UIButton uiButton1;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButton3;
        private Renvaren.UIElements.UITabPage uiTabCSVToDAT;
        private Renvaren.UIElements.UIButton uiButton4;
        private Renvaren.UIElements.UITextBox uiTextBoxPath;
        private Renvaren.UIElements.UITextBoxButton uiTextBoxButton3;
        private Renvaren.UIElements.UIBarItem uiBarItem1;
        private Renvaren.UIElements.UITabPage uiTabPCConnect;
        private Renvaren.UIElements.UIButton uiButtonMassStorage;
        private Renvaren.UIElements.UIButton uiButtonEnableSerial;
        private Renvaren.UIElements.UIButton uiButtonEnableRNDIS;

        private static DelegateVoidReturnVoidParam df;
        // TcpTest Start
        private object lock_obj = new object();
        private TcpTest tcpTest = new TcpTest();
        public class TcpTest
        {
            private bool started;
            private Socket socket;
            public void Start(int portnum)
            {
                DelegateVoidReturnVoidParam del = () =>
                {
                    // listening on the given port
                    TcpListener listener = new TcpListener(IPAddress.Any, portnum);
                    // start the listener
                    listener.Start();

                    // wait for incoming connection, return up socket
                    socket = listener.AcceptSocket();
                    NetworkStream netstream = new NetworkStream(socket);
                    BinaryWriter writer = new BinaryWriter(netstream);
                    BinaryReader reader = new BinaryReader(netstream);
                    writer.Write("I am here!");
                    started = true;
                    try
                    {
                    while (started == true)
                    {
                        // only send when "P" receieved!
                        char readchar = reader.ReadChar();
                        if (readchar == 'P')
                        {
                            writer.Write("PONG");
                            reader.BaseStream.Flush();
                        }
                        Thread.Sleep(50);
                    };
                    }
                    catch (IOException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }

                    // cleanup
                    writer.Close();
                    reader.Close();
                    netstream.Close();
                    socket.Close();
                    // stop the listener        
                    listener.Stop();
                    return;
                };
                ThreadHelper.CreateThread(del, true).Start();
            }
            public void Stop()
            {
                started = false;
                Socket s = socket;
                if (s != null)
                {
                    s.Close();
                }
            }
        }
        // TcpTest End

        public ToolsDeveloperPage()
        {
            InitializeComponent();
            uiTextBoxPath.Text = "\\USBDisk\\Limits\\";
        }

        private void uibtnExit_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            mAbstractActionController.ControllerOps_ShutdownActionController();
        }

        private void uibtnSetReference_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.PerformCalibration(CalDirection.NO_DIRECTION);
            mAbstractActionController.SigmaMessageBox.ShowModalMode("Performing Set Reference...\r\n" + "Please Wait.");
        }

        private void uibtnShowMemoryUsage_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            MessageBox.Show(Sigma.Model.Unmanaged.MemoryHelper.DisplayMemoryStats());
        }

        private void uibtnCopyFileToUsb_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            throw new Exception("outdated");
        }

        private void uiTestButton_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.AudioController.PlayAudio("\\ResidentFlash2\\Voice\\pass.wav");
            lock (lock_obj)
            {
            }
        }

        private void SpikeComm()
        {
        }

        private void ContinuousAutoTest()
        {
        }

        private void SpikeCommContinuous()
        {
            Thread newThread = new Thread(new ThreadStart(ContinuousAutoTest));
            newThread.IsBackground = true;
            newThread.Start();
        }

        private void uikbpro_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
        }

        private void uicustomkb_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
        }

        private void uibtnhidekb_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
        }

        private void uibtnMessageBoxShow_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk("Test");

        }

        private void uibtnMessageBoxShowThenThreadClose_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.SigmaMessageBox.ShowModalMode("this is modal mode");
            mAbstractActionController.SigmaMessageBox.CloseAsync(2000);

        }

        private void uibtnMessageBoxShowThenShowButton_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.SigmaMessageBox.ShowModalMode("this is modal mode");
            Thread.Sleep(2000);
            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk("Should be ok");
        }

        private void uiButtonYesNoCancel_Click_1(object sender, UIMouseEventArgs e)
        {
            DialogResult dr = mAbstractActionController.SigmaMessageBox.ShowMessageBox("title", "description", MessageBoxIcon.Error, MessageBoxButtons.YesNoCancel);
            this.uitxtBoxMsgBoxResult.Text = dr.ToString();
        }

        private void uibtnMsgBoxYesNo_Click(object sender, UIMouseEventArgs e)
        {
            DialogResult dr = mAbstractActionController.SigmaMessageBox.ShowMessageBox("title", "description", MessageBoxIcon.Error, MessageBoxButtons.YesNo);
            this.uitxtBoxMsgBoxResult.Text = dr.ToString();
        }

        private void uiButtonCheckIfRecordExist_Click(object sender, UIMouseEventArgs e)
        {
            Boolean testLabel = mAbstractActionController.ModelMediatorFacade.Db.CheckIfLabelIdExist("A-1");
            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk("Label exist: " + testLabel.ToString());
        }

        private void uibtnMsgBoxTwice_Click(object sender, UIMouseEventArgs e)
        {
            var target = mAbstractActionController.SigmaMessageBox;
            DelegateVoidReturnVoidParam del = delegate
            {
                target.ShowModalMode("My Modal mode");
                return;
            };

            ThreadHelper.CreateThread(del, true).Start();

            Thread.Sleep(1000);
            Application.DoEvents();

            Thread.Sleep(1000);
            target.CloseAsync();
            Thread.Sleep(300);
            target.CloseAsync(4000);
            target.ShowMessageBox("msgbox", "test", MessageBoxIcon.None, MessageBoxButtons.OK);
        }

        private void uiButtonModalShowDialog_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.SigmaMessageBox.ShowModalMode("this is modal mode");
            Thread.Sleep(2000);
            mAbstractActionController.SigmaMessageBox.ShowMessageBox("Should be ok", "hehehe", MessageBoxIcon.None, MessageBoxButtons.YesNo);
        }

        private void uibtnFactoryCal_Click(object sender, UIMouseEventArgs e)
        {
            System.Diagnostics.Process.Start("\\ResidentFlash2\\Sigma\\App\\FactoryCalibration.exe", "");
            Thread.Sleep(100); // give time for the process to start.
            mAbstractActionController.ControllerOps_ShutdownActionController(); //exit current program
        }

        private void uiButtonStartServer_Click(object sender, UIMouseEventArgs e)
        {
            uiButtonStartServer.Enabled = false;
            uiButtonStartServer.Text = "486";
            tcpTest.Start(486);
        }

        private void uiBtnServerStop_Click(object sender, UIMouseEventArgs e)
        {
            tcpTest.Stop();
            uiButtonStartServer.Enabled = true;
        }

        private void uiButtonStartOrioleThread_Click(object sender, UIMouseEventArgs e)
        {

            CommTcpServer tcpserver = new CommTcpServer();
            CommInterfaceData commData = new CommInterfaceData();
            commData.Port = 8000;
            tcpserver.SetCommInterfaceData(commData);
            mAbstractActionController.ModelMediatorFacade.ComplexCloudController.CommInterface = tcpserver;
            mAbstractActionController.ModelMediatorFacade.ComplexCloudController.Start();
            uiButtonStartOrioleThread.Enabled = false;
        }

        public void NotifyString(String message)
        {
            DelegateVoidReturnVoidParam del = delegate
            {
                this.uiTextBoxOrioleResponse.Text = message;
                return;
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(del);
        }

        public void NotifyBytes(Byte[] bytemessage)
        {
        }

        private void uiButtonCallClose_Click(object sender, UIMouseEventArgs e)
        {
            DelegateVoidReturnVoidParam del = delegate
            {
                mAbstractActionController.SigmaMessageBox.CloseAsync();
                return;
            };

            ThreadPoolHelper.StaticStart(del);
        }

        private void uiButtonBTStart_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.ComplexCloudController.Start();
        }

        private void uiButton1_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            const int changeValue = 0;
            //Need to change the value in HKLM\Comm\DM9CE1\Parms\TcpIp\EnableDHCP
            using (RegistryKey key1 = Registry.LocalMachine.OpenSubKey("Comm\\RT28701\\Parms\\TcpIp", true))
            {               
                key1.SetValue("EnableDHCP", changeValue, RegistryValueKind.DWord);
                key1.SetValue("IpAddress", "192.168.42.1", RegistryValueKind.String);
                key1.SetValue("Subnetmask", "255.255.255.0", RegistryValueKind.String);
                key1.SetValue("DefaultGateway", "0.0.0.0", RegistryValueKind.String);
            }
            using (RegistryKey key1 = Registry.LocalMachine.OpenSubKey("Comm\\DM9CE1\\Parms\\TcpIp", true))
            {
                key1.SetValue("EnableDHCP", changeValue, RegistryValueKind.DWord);
            }

            using (RegistryKey key2 = Registry.LocalMachine.OpenSubKey("Comm\\TcpIp\\Parms", true))
            {
                key2.DeleteValue("IpEnableRouter", false);
                key2.DeleteValue("DNSDomain", false);

                key2.SetValue("IpEnableRouter", changeValue, RegistryValueKind.DWord);
                key2.SetValue("DNSDomain", "", RegistryValueKind.String);
            }

            MessageBox.Show("Ok Please Reboot!");
        }

        private void uiButton3_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            const int changeValue = 1;
            using (RegistryKey key1 = Registry.LocalMachine.OpenSubKey("Comm\\RT28701\\Parms\\TcpIp", true))
            {
                key1.SetValue("EnableDHCP", changeValue, RegistryValueKind.DWord);
                key1.DeleteValue("IpAddress", false);
                key1.DeleteValue("Subnetmask", false);
                key1.DeleteValue("DefaultGateway", false);
            }

            using (RegistryKey key1 = Registry.LocalMachine.OpenSubKey("Comm\\ConnectionSharing", true))
            {
                key1.SetValue("EnableDhcpAllocator", 0, RegistryValueKind.DWord);
            }

            using (RegistryKey key2 = Registry.LocalMachine.OpenSubKey("Comm\\TcpIp\\Parms", true))
            {
                key2.SetValue("IpEnableRouter", 1, RegistryValueKind.DWord);
            }

            MessageBox.Show("Ok Please Reboot!");
        }

        private void uiButton2_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            const int changeValue = 0;
            using (RegistryKey key1 = Registry.LocalMachine.OpenSubKey("Comm\\RT28701\\Parms\\TcpIp", true))
            {
                key1.SetValue("EnableDHCP", changeValue, RegistryValueKind.DWord);
                key1.SetValue("IpAddress", "192.168.42.1", RegistryValueKind.String);
                key1.SetValue("Subnetmask", "255.255.255.0", RegistryValueKind.String);
                key1.SetValue("DefaultGateway", "0.0.0.0", RegistryValueKind.String);
            }

            using (RegistryKey key1 = Registry.LocalMachine.OpenSubKey("Comm\\ConnectionSharing", true))
            {
                key1.SetValue("EnableDhcpAllocator", changeValue, RegistryValueKind.DWord);
                key1.SetValue("PrivateInterface", "RT28701", RegistryValueKind.String);
                key1.SetValue("DhcpAllocationStartRange", 100, RegistryValueKind.DWord);
                key1.SetValue("DhcpAllocationEndRange", 200, RegistryValueKind.DWord);
                key1.SetValue("DHCPLeaseTime", 768, RegistryValueKind.DWord);

                key1.SetValue("EnableDnsProxy", 1, RegistryValueKind.DWord);
                key1.SetValue("EnablePacketFiltering", 300, RegistryValueKind.DWord);
            }

            MessageBox.Show("Ok Please Reboot!");
        }

        private void uiButton4_Click(object sender, UIMouseEventArgs e)
        {
            try
            {
            string folderName = uiTextBoxPath.Text;
            string fileName = String.Empty;
            SynelorError zr;
            string[] paths = System.IO.Directory.GetDirectories(folderName);
            for (int j = 0; j < paths.Length; j++)
            {
                string[] folder = System.IO.Directory.GetFiles(paths[j], "*.csv");
                for(int i = 0; i < folder.Length;i++)
                {
                    fileName = folder[i].Replace(".csv", String.Empty);
                    zr = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.LoadLimitFile(fileName);

                    if (zr == SynelorError.ERROR_NO_LIMIT_DATA_FILE)
                    {
                        System.Windows.Forms.MessageBox.Show(zr.ToString() + folder[i]);
                        i = folder.Length;
                    }
                    else
                    {
                        uiTextBoxPath.Text = "Conversion Successful !! \n" + "File No.: " + i + "/" + folder.Length + "\nFolder No.: " + j + "/" + paths.Length + "\nFile Name: \n" + fileName;
                    }
                    uiTextBoxPath.Refresh();
                    Thread.Sleep(100);
                }                
            }
                MessageBox.Show("Completed converting csv to dat, restart unit before proceeding");
            }
            catch (Exception exx)
            {
            MessageBox.Show(exx.ToString());
            }
            uiTextBoxPath.Text = "\\USBDisk\\Limits\\"; 
        }

        private void uiButtonMassStorage_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ChangeUSBFunctionClass(2);
        }

        private void uiButtonEnableSerial_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ChangeUSBFunctionClass(1);
        }

        private void uiButtonEnableRNDIS_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ChangeUSBFunctionClass(3);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            uiElementPanelControl = new UIElementPanelControl();
            myTabPanel = new UITabPanel();
            MainTabPage = new UITabPage();
            uibtnExit = new UIButton();
            uibtnShowMemoryUsage = new UIButton();
            uiButton1 = new UIButton();
            uiButton2 = new UIButton();
            uiButton3 = new UIButton();
            tabpageMessageBox = new UITabPage();
            uibtnMessageBoxShow = new UIButton();
            uibtnMessageBoxShowThenThreadClose = new UIButton();
            uibtnMessageBoxShowThenShowButton = new UIButton();
            uiButtonYesNoCancel = new UIButton();
            uitxtBoxMsgBoxResult = new UITextBox();
            uiTextBoxButton1 = new UITextBoxButton();
            uibtnMsgBoxYesNo = new UIButton();
            uibtnMsgBoxTwice = new UIButton();
            uiButtonModalShowDialog = new UIButton();
            uiButtonCallClose = new UIButton();
            uiTabPageSql = new UITabPage();
            uiButtonCheckIfRecordExist = new UIButton();
            uibtnFactoryCal = new UIButton();
            uiTabPageWifiTest = new UITabPage();
            uiBtnServerStop = new UIButton();
            uiButtonStartServer = new UIButton();
            uiTabOriole = new UITabPage();
            uiButtonStartOrioleThread = new UIButton();
            uiTextBoxOrioleResponse = new UITextBox();
            uiTextBoxButton2 = new UITextBoxButton();
            uiButtonBTStart = new UIButton();
            uiTabCSVToDAT = new UITabPage();
            uiButton4 = new UIButton();
            uiTextBoxPath = new UITextBox();
            uiTextBoxButton3 = new UITextBoxButton();
            tmrModalDialogTesting = new System.Windows.Forms.Timer();
            uiBarItem1 = new UIBarItem();
            uiTabPCConnect = new Renvaren.UIElements.UITabPage();
            uiButtonMassStorage = new Renvaren.UIElements.UIButton();
            uiButtonEnableSerial = new Renvaren.UIElements.UIButton();
            uiButtonEnableRNDIS = new Renvaren.UIElements.UIButton();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackgroundGradient = new GradientColor(Color.Black, Color.DarkSlateGray, Color.DarkSlateGray, Color.Black, 50, 50, FillDirection.Vertical);
            this.uiElementPanelControl.Children.Add(this.myTabPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // myTabPanel
            // 
            this.myTabPanel.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 2, 0 /* L, T */, 0 /* R, B */, 0, 270, 405);
            this.myTabPanel.Name = "myTabPanel";
            this.myTabPanel.TabIndex = 8;
            this.myTabPanel.TabPages.Add(this.MainTabPage);
            this.myTabPanel.TabPages.Add(this.tabpageMessageBox);
            this.myTabPanel.TabPages.Add(this.uiTabPageSql);
            this.myTabPanel.TabPages.Add(this.uiTabPageWifiTest);
            this.myTabPanel.TabPages.Add(this.uiTabOriole);
            this.myTabPanel.TabPages.Add(this.uiTabCSVToDAT);
            this.myTabPanel.TabPages.Add(this.uiTabPCConnect);
            this.myTabPanel.TabPagesAnimationDuration = 0;
            this.myTabPanel.TabPagesSize = 50;
            this.myTabPanel.Toolbar.ButtonSize = 80;
            this.myTabPanel.Toolbar.SeparatorThickness = 2;
            // 
            // MainTabPage
            // 
            this.MainTabPage.Children.Add(this.uibtnExit);
            this.MainTabPage.Children.Add(this.uibtnShowMemoryUsage);
            this.MainTabPage.Children.Add(this.uiButton1);
            this.MainTabPage.Children.Add(this.uiButton2);
            this.MainTabPage.Children.Add(this.uiButton3);
            this.MainTabPage.Name = "MainTabPage";
            this.MainTabPage.Text = "MainTabPage";
            // 
            // uibtnExit
            // 
            this.uibtnExit.BorderColor = Color.Cyan;
            this.uibtnExit.BorderThickness = 3;
            this.uibtnExit.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 125, 25, 0, 0, 109, 72);
            this.uibtnExit.Name = "uibtnExit";
            this.uibtnExit.RoundedCornerRadius = 30;
            this.uibtnExit.TabIndex = 1;
            this.uibtnExit.Text = "Exit";
            this.uibtnExit.Click += new UIMouseEventHandler(this.uibtnExit_Click);
            // 
            // uibtnShowMemoryUsage
            // 
            this.uibtnShowMemoryUsage.BorderColor = Color.Cyan;
            this.uibtnShowMemoryUsage.BorderThickness = 3;
            this.uibtnShowMemoryUsage.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 14, 25, 0, 0, 95, 72);
            this.uibtnShowMemoryUsage.Name = "uibtnShowMemoryUsage";
            this.uibtnShowMemoryUsage.RoundedCornerRadius = 30;
            this.uibtnShowMemoryUsage.TabIndex = 2;
            this.uibtnShowMemoryUsage.Text = "Show Memory Usage";
            this.uibtnShowMemoryUsage.Click += new UIMouseEventHandler(this.uibtnShowMemoryUsage_Click);
            // 
            // uiButton1
            // 
            this.uiButton1.BorderColor = Color.Cyan;
            this.uiButton1.BorderThickness = 3;
            this.uiButton1.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 32, 115, 0, 0, 202, 72);
            this.uiButton1.Name = "uiButton1";
            this.uiButton1.RoundedCornerRadius = 30;
            this.uiButton1.TabIndex = 1;
            this.uiButton1.Text = "Set DHCP, Server Set Static IP to 192.168.42.1";
            this.uiButton1.Click += new UIMouseEventHandler(this.uiButton1_Click);
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = Color.Cyan;
            this.uiButton2.BorderThickness = 3;
            this.uiButton2.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 32, 196, 0, 0, 202, 72);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.RoundedCornerRadius = 30;
            this.uiButton2.TabIndex = 1;
            this.uiButton2.Text = "No DHCP Server, Only Static IP";
            this.uiButton2.Visible = false;
            this.uiButton2.Click += new UIMouseEventHandler(this.uiButton2_Click);
            // 
            // uiButton3
            // 
            this.uiButton3.BorderColor = Color.Cyan;
            this.uiButton3.BorderThickness = 3;
            this.uiButton3.Layout = new ElementLayout(HAlignment.Left, VAlignment.Stretch, 32, 277, 0, 6, 202, 72);
            this.uiButton3.Name = "uiButton3";
            this.uiButton3.RoundedCornerRadius = 30;
            this.uiButton3.TabIndex = 1;
            this.uiButton3.Text = "Disable DHCP Server, Remove IP, but Can get IP from router\'s DHCP server";
            this.uiButton3.Click += new UIMouseEventHandler(this.uiButton3_Click);
            // 
            // tabpageMessageBox
            // 
            this.tabpageMessageBox.Children.Add(this.uibtnMessageBoxShow);
            this.tabpageMessageBox.Children.Add(this.uibtnMessageBoxShowThenThreadClose);
            this.tabpageMessageBox.Children.Add(this.uibtnMessageBoxShowThenShowButton);
            this.tabpageMessageBox.Children.Add(this.uiButtonYesNoCancel);
            this.tabpageMessageBox.Children.Add(this.uitxtBoxMsgBoxResult);
            this.tabpageMessageBox.Children.Add(this.uibtnMsgBoxYesNo);
            this.tabpageMessageBox.Children.Add(this.uibtnMsgBoxTwice);
            this.tabpageMessageBox.Children.Add(this.uiButtonModalShowDialog);
            this.tabpageMessageBox.Children.Add(this.uiButtonCallClose);
            this.tabpageMessageBox.Name = "tabpageMessageBox";
            this.tabpageMessageBox.Text = "MessageBox Test";
            // 
            // uibtnMessageBoxShow
            // 
            this.uibtnMessageBoxShow.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 11, 0, 0, 160, 45);
            this.uibtnMessageBoxShow.Name = "uibtnMessageBoxShow";
            this.uibtnMessageBoxShow.Text = "MessageBoxShow";
            this.uibtnMessageBoxShow.Click += new UIMouseEventHandler(this.uibtnMessageBoxShow_Click);
            // 
            // uibtnMessageBoxShowThenThreadClose
            // 
            this.uibtnMessageBoxShowThenThreadClose.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 72, 0, 0, 160, 45);
            this.uibtnMessageBoxShowThenThreadClose.Name = "uibtnMessageBoxShowThenThreadClose";
            this.uibtnMessageBoxShowThenThreadClose.TabIndex = 1;
            this.uibtnMessageBoxShowThenThreadClose.Text = "MessageBoxShow Then ThreadClose";
            this.uibtnMessageBoxShowThenThreadClose.Click += new UIMouseEventHandler(this.uibtnMessageBoxShowThenThreadClose_Click);
            // 
            // uibtnMessageBoxShowThenShowButton
            // 
            this.uibtnMessageBoxShowThenShowButton.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 133, 0, 0, 160, 45);
            this.uibtnMessageBoxShowThenShowButton.Name = "uibtnMessageBoxShowThenShowButton";
            this.uibtnMessageBoxShowThenShowButton.TabIndex = 2;
            this.uibtnMessageBoxShowThenShowButton.Text = "MessageBoxShow Then ShowButton";
            this.uibtnMessageBoxShowThenShowButton.Click += new UIMouseEventHandler(this.uibtnMessageBoxShowThenShowButton_Click);
            // 
            // uiButtonYesNoCancel
            // 
            this.uiButtonYesNoCancel.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 195, 0, 0, 160, 45);
            this.uiButtonYesNoCancel.Name = "uiButtonYesNoCancel";
            this.uiButtonYesNoCancel.TabIndex = 2;
            this.uiButtonYesNoCancel.Text = "MessageBoxShow Yes No Cancel";
            this.uiButtonYesNoCancel.Click += new UIMouseEventHandler(this.uiButtonYesNoCancel_Click_1);
            // 
            // uitxtBoxMsgBoxResult
            // 
            this.uitxtBoxMsgBoxResult.Buttons.Add(this.uiTextBoxButton1);
            this.uitxtBoxMsgBoxResult.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 259, 0, 0, 160, 40);
            this.uitxtBoxMsgBoxResult.Name = "uitxtBoxMsgBoxResult";
            this.uitxtBoxMsgBoxResult.TabIndex = 3;
            this.uitxtBoxMsgBoxResult.Text = "uiTextBox1";
            // 
            // uiTextBoxButton1
            // 
            this.uiTextBoxButton1.Action = TextBoxAction.None;
            this.uiTextBoxButton1.BackColor = Color.Transparent;
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.BackColor = Color.Transparent;
            this.uiTextBoxButton1.Size = new Size(18, 18);
            this.uiTextBoxButton1.StateIcon = StateIcon.ArrowRight;
            this.uiTextBoxButton1.VisibleMode = UITextBoxButtonVisibleMode.UnlessEditing;
            // 
            // uibtnMsgBoxYesNo
            // 
            this.uibtnMsgBoxYesNo.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 299, 0, 0, 160, 45);
            this.uibtnMsgBoxYesNo.Name = "uibtnMsgBoxYesNo";
            this.uibtnMsgBoxYesNo.TabIndex = 2;
            this.uibtnMsgBoxYesNo.Text = "MessageBoxShow Yes No";
            this.uibtnMsgBoxYesNo.Click += new UIMouseEventHandler(this.uibtnMsgBoxYesNo_Click);
            // 
            // uibtnMsgBoxTwice
            // 
            this.uibtnMsgBoxTwice.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 194, 195, 0, 0, 70, 45);
            this.uibtnMsgBoxTwice.Name = "uibtnMsgBoxTwice";
            this.uibtnMsgBoxTwice.TabIndex = 2;
            this.uibtnMsgBoxTwice.Text = "Show Twice";
            this.uibtnMsgBoxTwice.Click += new UIMouseEventHandler(this.uibtnMsgBoxTwice_Click);
            // 
            // uiButtonModalShowDialog
            // 
            this.uiButtonModalShowDialog.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 194, 259, 0, 0, 70, 45);
            this.uiButtonModalShowDialog.Name = "uiButtonModalShowDialog";
            this.uiButtonModalShowDialog.TabIndex = 2;
            this.uiButtonModalShowDialog.Text = "Modal then Dialog";
            this.uiButtonModalShowDialog.Click += new UIMouseEventHandler(this.uiButtonModalShowDialog_Click);
            // 
            // uiButtonCallClose
            // 
            this.uiButtonCallClose.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 194, 133, 0, 0, 70, 45);
            this.uiButtonCallClose.Name = "uiButtonCallClose";
            this.uiButtonCallClose.TabIndex = 2;
            this.uiButtonCallClose.Text = "Call Close";
            this.uiButtonCallClose.Click += new UIMouseEventHandler(this.uiButtonCallClose_Click);
            // 
            // uiTabPageSql
            // 
            this.uiTabPageSql.Children.Add(this.uiButtonCheckIfRecordExist);
            this.uiTabPageSql.Children.Add(this.uibtnFactoryCal);
            this.uiTabPageSql.Name = "uiTabPageSql";
            this.uiTabPageSql.Text = "DB";
            // 
            // uiButtonCheckIfRecordExist
            // 
            this.uiButtonCheckIfRecordExist.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 27, 0, 0, 175, 40);
            this.uiButtonCheckIfRecordExist.Name = "uiButtonCheckIfRecordExist";
            this.uiButtonCheckIfRecordExist.Text = "CheckIfRecordExist";
            this.uiButtonCheckIfRecordExist.Click += new UIMouseEventHandler(this.uiButtonCheckIfRecordExist_Click);
            // 
            // uibtnFactoryCal
            // 
            this.uibtnFactoryCal.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 26, 155, 0, 0, 175, 69);
            this.uibtnFactoryCal.Name = "uibtnFactoryCal";
            this.uibtnFactoryCal.TabIndex = 1;
            this.uibtnFactoryCal.Text = "Factory Cal";
            this.uibtnFactoryCal.Click += new UIMouseEventHandler(this.uibtnFactoryCal_Click);
            // 
            // uiTabPageWifiTest
            // 
            this.uiTabPageWifiTest.Children.Add(this.uiBtnServerStop);
            this.uiTabPageWifiTest.Children.Add(this.uiButtonStartServer);
            this.uiTabPageWifiTest.Name = "uiTabPageWifiTest";
            this.uiTabPageWifiTest.Text = "WifiTest";
            // 
            // uiBtnServerStop
            // 
            this.uiBtnServerStop.BorderColor = Color.Cyan;
            this.uiBtnServerStop.BorderThickness = 3;
            this.uiBtnServerStop.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 14, 105, 0, 0, 95, 72);
            this.uiBtnServerStop.Name = "uiBtnServerStop";
            this.uiBtnServerStop.RoundedCornerRadius = 30;
            this.uiBtnServerStop.TabIndex = 2;
            this.uiBtnServerStop.Text = "Server Stop";
            this.uiBtnServerStop.Click += new UIMouseEventHandler(this.uiBtnServerStop_Click);
            // 
            // uiButtonStartServer
            // 
            this.uiButtonStartServer.BorderColor = Color.Cyan;
            this.uiButtonStartServer.BorderThickness = 3;
            this.uiButtonStartServer.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 24, 15, 0, 0, 95, 72);
            this.uiButtonStartServer.Name = "uiButtonStartServer";
            this.uiButtonStartServer.RoundedCornerRadius = 30;
            this.uiButtonStartServer.TabIndex = 2;
            this.uiButtonStartServer.Text = "Start Server Port 77";
            this.uiButtonStartServer.Click += new UIMouseEventHandler(this.uiButtonStartServer_Click);
            // 
            // uiTabOriole
            // 
            this.uiTabOriole.Children.Add(this.uiButtonStartOrioleThread);
            this.uiTabOriole.Children.Add(this.uiTextBoxOrioleResponse);
            this.uiTabOriole.Children.Add(this.uiButtonBTStart);
            this.uiTabOriole.Name = "uiTabOriole";
            this.uiTabOriole.Text = "Oriole";
            // 
            // uiButtonStartOrioleThread
            // 
            this.uiButtonStartOrioleThread.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 32, 59, 0, 0, 107, 48);
            this.uiButtonStartOrioleThread.Name = "uiButtonStartOrioleThread";
            this.uiButtonStartOrioleThread.Text = "Start Oriole!";
            this.uiButtonStartOrioleThread.Click += new UIMouseEventHandler(this.uiButtonStartOrioleThread_Click);
            // 
            // uiTextBoxOrioleResponse
            // 
            this.uiTextBoxOrioleResponse.Buttons.Add(this.uiTextBoxButton2);
            this.uiTextBoxOrioleResponse.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 18, 189, 0, 0, 236, 119);
            this.uiTextBoxOrioleResponse.Name = "uiTextBoxOrioleResponse";
            this.uiTextBoxOrioleResponse.TabIndex = 1;
            this.uiTextBoxOrioleResponse.Text = "uiTextBox1";
            // 
            // uiTextBoxButton2
            // 
            this.uiTextBoxButton2.Action = TextBoxAction.None;
            this.uiTextBoxButton2.BackColor = Color.Transparent;
            this.uiTextBoxButton2.BorderThickness = 0;
            this.uiTextBoxButton2.HorizontalAlignment = HAlignment.Right;
            this.uiTextBoxButton2.Name = "uiTextBoxButton2";
            this.uiTextBoxButton2.PressedBackground.BackColor = Color.Transparent;
            this.uiTextBoxButton2.Size = new Size(18, 18);
            this.uiTextBoxButton2.StateIcon = StateIcon.ArrowRight;
            this.uiTextBoxButton2.VisibleMode = UITextBoxButtonVisibleMode.UnlessEditing;
            // 
            // uiButtonBTStart
            // 
            this.uiButtonBTStart.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 32, 126, 0, 0, 107, 48);
            this.uiButtonBTStart.Name = "uiButtonBTStart";
            this.uiButtonBTStart.TabIndex = 2;
            this.uiButtonBTStart.Text = "BT Start";
            this.uiButtonBTStart.Click += new UIMouseEventHandler(this.uiButtonBTStart_Click);
            // 
            // uiTabCSVToDAT
            // 
            this.uiTabCSVToDAT.Children.Add(this.uiButton4);
            this.uiTabCSVToDAT.Children.Add(this.uiTextBoxPath);
            this.uiTabCSVToDAT.Name = "uiTabCSVToDAT";
            this.uiTabCSVToDAT.Text = "CSVToDAT";
            // 
            // uiButton4
            // 
            this.uiButton4.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 50, 72, 0, 0, 166, 48);
            this.uiButton4.Name = "uiButton4";
            this.uiButton4.Text = "Convert CSV to DAT";
            this.uiButton4.Click += new UIMouseEventHandler(this.uiButton4_Click);
            // 
            // uiTextBoxPath
            // 
            this.uiTextBoxPath.Buttons.Add(this.uiTextBoxButton3);
            this.uiTextBoxPath.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 14, 156, 0, 0, 235, 157);
            this.uiTextBoxPath.Multiline = true;
            this.uiTextBoxPath.Name = "uiTextBoxPath";
            this.uiTextBoxPath.TabIndex = 1;
            this.uiTextBoxPath.Text = "Pathaaaaaaaaaasdddddddaaaaaaaaaaaaaaaaffffffffffasadaaaaaaaaaddff";
            // 
            // uiTextBoxButton3
            // 
            this.uiTextBoxButton3.Action = TextBoxAction.None;
            this.uiTextBoxButton3.BackColor = Color.Transparent;
            this.uiTextBoxButton3.BorderThickness = 0;
            this.uiTextBoxButton3.HorizontalAlignment = HAlignment.Right;
            this.uiTextBoxButton3.Name = "uiTextBoxButton3";
            this.uiTextBoxButton3.PressedBackground.BackColor = Color.Transparent;
            this.uiTextBoxButton3.Size = new Size(18, 18);
            this.uiTextBoxButton3.StateIcon = StateIcon.ArrowRight;
            this.uiTextBoxButton3.VisibleMode = UITextBoxButtonVisibleMode.UnlessEditing;
            // 
            // tmrModalDialogTesting
            // 
            this.tmrModalDialogTesting.Interval = 3000;
            // 
            // uiBarItem1
            // 
            this.uiBarItem1.Text = "uiBarItem1";
            // 
            // uiTabPCConnect
            // 
            this.uiTabPCConnect.Children.Add(this.uiButtonMassStorage);
            this.uiTabPCConnect.Children.Add(this.uiButtonEnableSerial);
            this.uiTabPCConnect.Children.Add(this.uiButtonEnableRNDIS);
            this.uiTabPCConnect.Name = "uiTabPCConnect";
            this.uiTabPCConnect.Text = "PC Connect";
            // 
            // uiButtonMassStorage
            // 
            this.uiButtonMassStorage.BorderColor = Color.Cyan;
            this.uiButtonMassStorage.BorderThickness = 3;
            this.uiButtonMassStorage.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 74, 19, 0, 0, 109, 72);
            this.uiButtonMassStorage.Name = "uiButtonMassStorage";
            this.uiButtonMassStorage.RoundedCornerRadius = 30;
            this.uiButtonMassStorage.TabIndex = 1;
            this.uiButtonMassStorage.Text = "Enable Mass Storage";
            this.uiButtonMassStorage.Click += new UIMouseEventHandler(this.uiButtonMassStorage_Click);
            // 
            // uiButtonEnableSerial
            // 
            this.uiButtonEnableSerial.BorderColor = Color.Cyan;
            this.uiButtonEnableSerial.BorderThickness = 3;
            this.uiButtonEnableSerial.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 74, 111, 0, 0, 109, 72);
            this.uiButtonEnableSerial.Name = "uiButtonEnableSerial";
            this.uiButtonEnableSerial.RoundedCornerRadius = 30;
            this.uiButtonEnableSerial.TabIndex = 1;
            this.uiButtonEnableSerial.Text = "Enable Serial";
            this.uiButtonEnableSerial.Click += new UIMouseEventHandler(this.uiButtonEnableSerial_Click);
            // 
            // uiButtonEnableRNDIS
            // 
            this.uiButtonEnableRNDIS.BorderColor = Color.Cyan;
            this.uiButtonEnableRNDIS.BorderThickness = 3;
            this.uiButtonEnableRNDIS.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 74, 211, 0, 0, 109, 72);
            this.uiButtonEnableRNDIS.Name = "uiButtonEnableRNDIS";
            this.uiButtonEnableRNDIS.RoundedCornerRadius = 30;
            this.uiButtonEnableRNDIS.TabIndex = 1;
            this.uiButtonEnableRNDIS.Text = "Enable RNDIS";
            this.uiButtonEnableRNDIS.Click += new UIMouseEventHandler(this.uiButtonEnableRNDIS_Click);
            // 
            // ToolsDeveloperPage
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsDeveloperPage";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
