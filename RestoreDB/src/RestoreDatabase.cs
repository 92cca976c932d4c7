/*
 * When the form loads, it starts a named SQL Server instance's Windows service if it is stopped,
 * restores two databases from backup files on disk, and then exits. A label shows progress through
 * these steps. Each step catches its own exceptions and shows them in a message box, so a failure
 * to start the service still lets the restore be attempted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Data.SqlClient;

namespace RestoreDB
{
	public class RestoreDatabase
	{
		public RestoreDatabase()
		{
		}
	}
	public class restoreDB : Form
	{
		
		private Label label1;
		private Container components = null;

		public restoreDB()
		{
			
			InitializeComponent();
			
		}

		/// <summary>
		/// The designer container is released only on explicit disposal, while the base call runs
		/// in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// restoreDB
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 78);
			this.Controls.Add(this.label1);
			this.Name = "restoreDB";
			this.Text = "ElneDor Database Install";
			this.Load += new System.EventHandler(this.restoreDB_Load);
			this.ResumeLayout(false);

		}
		

		static void Main() 
		{
			System.Windows.Forms.Application.Run(new restoreDB());

		}

		/// <summary>
		/// Order matters: the service must be running before loadDB connects, and Exit ends the
		/// message loop started in Main once both steps return.
		/// </summary>
		private void restoreDB_Load(object sender, System.EventArgs e)
		{
			label1.Text = "Starting Database";
			checkMSDE();
			loadDB();
			System.Windows.Forms.Application.Exit();
		
		}

		/// <summary>
		/// The service name is matched exactly, and only a stopped match is started. The call
		/// blocks until the service reports Running.
		/// </summary>
		private void checkMSDE()
		{
		 
			try
			{
				ServiceController[] services;
				// Mono has no service manager: there this step is passed over.
				try { services = ServiceController.GetServices(); }
				catch(NotImplementedException) { services = new ServiceController[0]; }
				for(int i = 0; i< services.Length; i++)
				{
					// If no service has this name, or it is already running, the loop finds
					// nothing to do and the method returns without change.
					if(services[i].ServiceName.Equals("MSSQL$ELNEDOR") && services[i].Status!=ServiceControllerStatus.Running)
					{
						services[i].Start();
						services[i].WaitForStatus(ServiceControllerStatus.Running);
						break;
					}
				}
			}
			catch(System.Exception p)
			{
				MessageBox.Show(""+p);
			}
		
		}

		private void loadDB()
		{
			 label1.Text = "Setting up Database";
			 
			 string dataSource = @"(local)\elnedor; ";
			 String restoreDBString = "RESTORE DATABASE tm FROM DISK = 'C:\\Program Files\\Common Files\\temp\\TMBACKUP'"
                                        +"WITH MOVE 'tm_log' TO 'C:\\Program Files\\Microsoft SQL Server\\MSSQL$ELNEDOR\\DATA\\tm.ldf' , "
                                        +" MOVE 'tm' TO 'C:\\Program Files\\Microsoft SQL Server\\MSSQL$ELNEDOR\\DATA\\tm.mdf'" ; 
			 String restoreDBString2 = "RESTORE DATABASE tmdb FROM DISK = 'C:\\Program Files\\Common Files\\temp\\TMDBBACKUP' "
                                         + "WITH MOVE 'tmdb_log' TO 'C:\\Program Files\\Microsoft SQL Server\\MSSQL$ELNEDOR\\DATA\\tmdb.ldf' , "
                                         +" MOVE 'tmdb' TO 'C:\\Program Files\\Microsoft SQL Server\\MSSQL$ELNEDOR\\DATA\\tmdb.mdf' " ; 
			                        
			 // This connects to master rather than to the databases being restored, since they may
			 // not exist yet.
			 string connString = "Data Source=" + dataSource;
			 connString += " User id=sa; ";
			 connString += " password=<sa-password>; ";
			 connString += " Initial Catalog=master ";

			 SqlConnection MyConnection;
			 SqlCommand MyCommand;
			 SqlCommand MyCommand2;

			try
			{
				MyConnection = new SqlConnection(connString);
				MyConnection.Open();
				label1.Text = "Loading System Data";
				// The restores run in sequence on one connection. If the first throws, control
				// jumps to the catch and the second never runs.
				MyCommand = new SqlCommand(restoreDBString, MyConnection); 
				MyCommand.ExecuteNonQuery();
				label1.Text = "Loading Application Data";
				MyCommand2= new SqlCommand(restoreDBString2, MyConnection); 
				MyCommand2.ExecuteNonQuery();
				MyConnection.Close();
			}
			catch(System.Exception e)
			{
				MessageBox.Show(""+e);
			
			}
		}
	}
}
