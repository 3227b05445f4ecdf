/*
 * Lays out the base for communication interfaces: a settings holder with a TCP port, and an
 * abstract class whose subclasses supply the thread, write and status members. Settings and the
 * notification target are injected through setters. PauseComm and ResumeComm act only while
 * IsRunning is true; they toggle protIsPaused and switch sleeptime between 4000 and 2 for
 * subclasses to read.
 */
using System.Windows.Forms;
using Sigma.Model.Utilities;
using System.Net.Sockets;

namespace Sigma.Model.Communications
{
	public class CommInterfaceData{
		//tcp
		public int Port;	
	}
	
	public abstract class ABaseCommInterface
	{
		//injection begin------------
		protected CommInterfaceData protCommInterfaceData;
		public void SetCommInterfaceData(CommInterfaceData c){
			this.protCommInterfaceData = c;
		}
		//Delegation---------------------
		protected INetworkNotification protINetworkNotification;
		public void SetINetworkNotification(INetworkNotification n){
			this.protINetworkNotification = n;
		}
		
		public abstract void RunThread();
		public abstract void WriteData(string data);
		
		public abstract void StopThread();
		public abstract bool IsRunning {get; set;}
		public abstract bool GetHardwareStatus();
		protected bool protIsPaused;
		protected int sleeptime;
		
		/// <summary>
		/// Does nothing when IsRunning is false, so calling it before the thread starts leaves
		/// protIsPaused and sleeptime unchanged.
		/// </summary>
		public void PauseComm(){
			if(IsRunning){
				DebuggerFactory.DefaultDebugger.WriteLine("PauseComm");
				protIsPaused = true;
				sleeptime = 4000;
			}
		}
		
		public void ResumeComm(){
			if(IsRunning){
				DebuggerFactory.DefaultDebugger.WriteLine("ResumeComm");
				protIsPaused = false;
				sleeptime = 2;
			}
		}
	}
}
