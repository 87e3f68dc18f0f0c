/*
 * Connects to the drive over a serial port or TCP and records the station number in the static rc,
 * which the other forms pass to every register call. Each connect button stores the station first
 * and then tries its link. Only a successful link closes the dialog with DialogResult.OK; a
 * failure keeps it open and shows a message.
 */
using System;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Reusecommon;

namespace ZenlaLin
{
	/// <summary>
	/// Connection dialog: opens the serial port (Modbus RTU) or a Modbus TCP socket, and keeps the
	/// drive's station number that every Modbus call passes.
	/// </summary>
	public class Link : System.Windows.Forms.Form
	{
		/// <summary>
		/// The drive's station number, 1 to 247.
		/// </summary>
		public static int rc = 1;
		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private NumericUpDown Num_Station;
		private GroupBox groupBox1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private ComboBox CB_Port;
		private ComboBox CB_Baud;
		private ComboBox CB_DataBits;
		private ComboBox CB_StopBits;
		private ComboBox CB_Parity;
		private Button Btn_Connect;
		private GroupBox groupBox2;
		private Label label7;
		private Label label8;
		private TextBox TB_IP;
		private NumericUpDown Num_TcpPort;
		private Button Btn_TcpConnect;

		public Link()
		{
			InitializeComponent();
			// Shows the station from the last use; rc is only set from this control, so it stays
			// within the control's range of 1 to 247.
			Num_Station.Value = rc;
			CB_Port.Items.AddRange(SerialPort.GetPortNames());
			// When no ports are found the list stays empty, but its style still lets a port name
			// be typed.
			if (CB_Port.Items.Count > 0)
			{
				CB_Port.SelectedIndex = 0;
			}
			// Selects the first designer item of each list: 9600 baud, 8 data bits, 1 stop bit and
			// no parity.
			CB_Baud.SelectedIndex = 0;
			CB_DataBits.SelectedIndex = 0;
			CB_StopBits.SelectedIndex = 0;
			CB_Parity.SelectedIndex = 0;
			switch (ZenlaLin.language)
			{
				case 0:
					this.Text = "连接";
					label1.Text = "站号";
					groupBox1.Text = "串口 (Modbus RTU)";
					label2.Text = "端口";
					label3.Text = "波特率";
					label4.Text = "数据位";
					label5.Text = "停止位";
					label6.Text = "校验";
					Btn_Connect.Text = "连接";
					label7.Text = "IP地址";
					label8.Text = "端口";
					Btn_TcpConnect.Text = "连接";
					break;
				case 1:
					this.Text = "Connect";
					label1.Text = "Station";
					groupBox1.Text = "Serial port (Modbus RTU)";
					label2.Text = "Port";
					label3.Text = "Baud rate";
					label4.Text = "Data bits";
					label5.Text = "Stop bits";
					label6.Text = "Parity";
					Btn_Connect.Text = "Connect";
					label7.Text = "IP address";
					label8.Text = "Port";
					Btn_TcpConnect.Text = "Connect";
					break;
			}
		}

		private void Btn_Connect_Click(object sender, EventArgs e)
		{
			// rc changes even when the connection then fails.
			rc = (int)Num_Station.Value;
			// Stop bits are passed before data bits; only ModbusRW.SUCCESS counts as connected.
			int ret = ModbusRW.modbusRWcs.ConnectRTU(CB_Port.Text, Convert.ToInt32(CB_Baud.Text), Convert.ToInt32(CB_StopBits.Text), Convert.ToInt32(CB_DataBits.Text), CB_Parity.Text);
			if (ret == ModbusRW.SUCCESS)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				Reuse.Reportext("串口打开失败!", "Failed to open the serial port!");
			}
		}

		private void Btn_TcpConnect_Click(object sender, EventArgs e)
		{
			rc = (int)Num_Station.Value;
			try
			{
				Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				// A malformed address makes IPAddress.Parse throw, and a refused connection throws
				// from Connect; the catch shows the same message for both.
				socket.Connect(IPAddress.Parse(TB_IP.Text), (int)Num_TcpPort.Value);
				ModbusRW.sockClient = socket;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception)
			{
				Reuse.Reportext("网络连接失败!", "Network connection failed!");
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.Num_Station = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.CB_Port = new System.Windows.Forms.ComboBox();
			this.CB_Baud = new System.Windows.Forms.ComboBox();
			this.CB_DataBits = new System.Windows.Forms.ComboBox();
			this.CB_StopBits = new System.Windows.Forms.ComboBox();
			this.CB_Parity = new System.Windows.Forms.ComboBox();
			this.Btn_Connect = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.TB_IP = new System.Windows.Forms.TextBox();
			this.Num_TcpPort = new System.Windows.Forms.NumericUpDown();
			this.Btn_TcpConnect = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.Num_Station)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Num_TcpPort)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 18);
			this.label1.Name = "label1";
			// 
			// Num_Station
			// 
			this.Num_Station.Location = new System.Drawing.Point(130, 14);
			this.Num_Station.Maximum = new decimal(new int[] { 247, 0, 0, 0 });
			this.Num_Station.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.Num_Station.Name = "Num_Station";
			this.Num_Station.Size = new System.Drawing.Size(80, 23);
			this.Num_Station.TabIndex = 0;
			this.Num_Station.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.CB_Port);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.CB_Baud);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.CB_DataBits);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.CB_StopBits);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.CB_Parity);
			this.groupBox1.Controls.Add(this.Btn_Connect);
			this.groupBox1.Location = new System.Drawing.Point(12, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 230);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// label2 .. label6
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 30);
			this.label2.Name = "label2";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(10, 62);
			this.label3.Name = "label3";
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(10, 94);
			this.label4.Name = "label4";
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(10, 126);
			this.label5.Name = "label5";
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(10, 158);
			this.label6.Name = "label6";
			// 
			// CB_Port
			// 
			this.CB_Port.Location = new System.Drawing.Point(118, 26);
			this.CB_Port.Name = "CB_Port";
			this.CB_Port.Size = new System.Drawing.Size(230, 23);
			this.CB_Port.TabIndex = 0;
			// 
			// CB_Baud
			// 
			this.CB_Baud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_Baud.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
			this.CB_Baud.Location = new System.Drawing.Point(118, 58);
			this.CB_Baud.Name = "CB_Baud";
			this.CB_Baud.Size = new System.Drawing.Size(120, 23);
			this.CB_Baud.TabIndex = 1;
			// 
			// CB_DataBits
			// 
			this.CB_DataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_DataBits.Items.AddRange(new object[] { "8", "7" });
			this.CB_DataBits.Location = new System.Drawing.Point(118, 90);
			this.CB_DataBits.Name = "CB_DataBits";
			this.CB_DataBits.Size = new System.Drawing.Size(120, 23);
			this.CB_DataBits.TabIndex = 2;
			// 
			// CB_StopBits
			// 
			this.CB_StopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_StopBits.Items.AddRange(new object[] { "1", "2" });
			this.CB_StopBits.Location = new System.Drawing.Point(118, 122);
			this.CB_StopBits.Name = "CB_StopBits";
			this.CB_StopBits.Size = new System.Drawing.Size(120, 23);
			this.CB_StopBits.TabIndex = 3;
			// 
			// CB_Parity
			// 
			this.CB_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CB_Parity.Items.AddRange(new object[] { "None", "Odd", "Even" });
			this.CB_Parity.Location = new System.Drawing.Point(118, 154);
			this.CB_Parity.Name = "CB_Parity";
			this.CB_Parity.Size = new System.Drawing.Size(120, 23);
			this.CB_Parity.TabIndex = 4;
			// 
			// Btn_Connect
			// 
			this.Btn_Connect.Location = new System.Drawing.Point(118, 188);
			this.Btn_Connect.Name = "Btn_Connect";
			this.Btn_Connect.Size = new System.Drawing.Size(120, 30);
			this.Btn_Connect.TabIndex = 5;
			this.Btn_Connect.UseVisualStyleBackColor = true;
			this.Btn_Connect.Click += new System.EventHandler(this.Btn_Connect_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.TB_IP);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.Num_TcpPort);
			this.groupBox2.Controls.Add(this.Btn_TcpConnect);
			this.groupBox2.Location = new System.Drawing.Point(12, 288);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(360, 130);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Modbus TCP";
			// 
			// label7, label8
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(10, 30);
			this.label7.Name = "label7";
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(10, 62);
			this.label8.Name = "label8";
			// 
			// TB_IP
			// 
			this.TB_IP.Location = new System.Drawing.Point(118, 26);
			this.TB_IP.Name = "TB_IP";
			this.TB_IP.Size = new System.Drawing.Size(160, 23);
			this.TB_IP.TabIndex = 0;
			this.TB_IP.Text = "127.0.0.1";
			// 
			// Num_TcpPort
			// 
			this.Num_TcpPort.Location = new System.Drawing.Point(118, 58);
			this.Num_TcpPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.Num_TcpPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.Num_TcpPort.Name = "Num_TcpPort";
			this.Num_TcpPort.Size = new System.Drawing.Size(100, 23);
			this.Num_TcpPort.TabIndex = 1;
			this.Num_TcpPort.Value = new decimal(new int[] { 502, 0, 0, 0 });
			// 
			// Btn_TcpConnect
			// 
			this.Btn_TcpConnect.Location = new System.Drawing.Point(118, 90);
			this.Btn_TcpConnect.Name = "Btn_TcpConnect";
			this.Btn_TcpConnect.Size = new System.Drawing.Size(120, 30);
			this.Btn_TcpConnect.TabIndex = 2;
			this.Btn_TcpConnect.UseVisualStyleBackColor = true;
			this.Btn_TcpConnect.Click += new System.EventHandler(this.Btn_TcpConnect_Click);
			// 
			// Link
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 430);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Num_Station);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Link";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.Num_Station)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Num_TcpPort)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
