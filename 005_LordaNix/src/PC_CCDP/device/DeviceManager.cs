using System.Threading;
using CCDPDeviceRefDll;
using LordaNix.PC_CCDP.common;

namespace LordaNix.PC_CCDP.device
{
	public class DeviceManager
	{
		private DeviceManager()
		{
		}

		private static readonly DeviceManager MManager = new DeviceManager();
		public static DeviceManager Manager => MManager;
		private readonly CCDPDeviceEx _mDeviceEx = new CCDPDeviceEx();
		private readonly CCDPBlueTooth _mBlutTooth = new CCDPBlueTooth();
		private readonly GlobalFunction _mGFunction = new GlobalFunction();
		public CCDPDeviceEx Device => _mDeviceEx;
		public CCDPBlueTooth BlueTooth => _mBlutTooth;
		public GlobalFunction GFunction => _mGFunction;

		public void AddListener(IListener listener)
		{
			ListenerManager.manager().AddListener(listener);
		}

		public void RemoveListener(IListener listener)
		{
			ListenerManager.manager().RemoveListener(listener);
		}

		public void NoticeDev2(string by, uint sz)
		{
			ListenerManager.manager().NoticeDev2(by, sz);
		}

		public void NoticeImportant(EBusinessLevel level, EBusinessStep step, string msg)
		{
			ListenerManager.manager().NoticeImportant(level, step, msg);
		}

		/// <summary>
		/// Rebinds discovery to a new network: unbinds and resets the host, clears the auto-connect
		/// IP, and stops detection; the 300 ms pause comes before fast broadcast detection restarts
		/// on port 6001 at a 500 ms interval.
		/// </summary>
		public void ChangeNetAndDetect()
		{
			Manager.Device.broadcast_unbind3();
			Manager.Device.resetHost();
			YCache.Cache.AutoConnectDevIp = "0.0.0.0";
			Manager.Device.StopDetect3();
			Thread.Sleep(300);
			Manager.Device.SetBrodcast_detectTime(500);
			Manager.Device.SetBrodcast_detectFast(true);
			Manager.Device.broadcast_detect(YCache.DefaultBroadcastPort);
		}

		public enum EBusinessStatus
		{
			ESBindBios = 0,//当前是非开机 状态
			ESUnbind,//当前是开机状态
			ESLostBind//失去管理权 可以呢个理解为其他人占用了盒子 失去管理
		}
		public bool mIsJumpingApp = false;
		public bool mIsJumpingApp2 = false;
		public int mLastIconInt = 0;
	    public EBusinessStatus mLastBusinessStatus = EBusinessStatus.ESBindBios;

		#region 6004通讯
		/// <summary>
		/// 等待tryconnect6004 的标志位，调用业务层启动时，之前有没有盒子command的情况等
		/// 必须在调用tryconnect6004之前设置
		/// 否则6004返回地方无法接收
		/// 
		/// </summary>
        public bool mWaitTryconnect6004 = false;
		#endregion

		/// <summary>
		/// 第一个接口 设备正常 可以联网 走原来的9个参数直接启动模式
		/// </summary>
		/// <param name="ip">eg:192.168.1.108 如果是空 则走 设备还未联网 定制xml启动的第二个接口</param>
		/// <param name="port">6001</param>
		/// <param name="license">FREE</param>
		/// <param name="dev"> mCurrentDevice</param>
		public void StartDevice(string ip, short port, string license, string dev)
		{
			// Cleared on every start; per the flag's note, callers that need the 6004 reply must
			// set it again before tryconnect6004.
			mWaitTryconnect6004 = false;
			var xml = "";
			// An empty xml selects the plain start; the overload below passes it on unchanged.
			StartDevice(ip, port, license, dev, xml);
		}

		/// <summary>
		/// 设备未联网 定制xml启动
		/// </summary>
		/// <param name="ip">192.168.100.100</param>
		/// <param name="port">6001</param>
		/// <param name="license">FREE</param>
		/// <param name="dev">mCurrentDevice</param>
		/// <param name="xml">定制xml</param>
		public void StartDevice(string ip, short port, string license, string dev, string xml)
		{
            mWaitTryconnect6004 = false;
			// The only difference between the two calls is the final flag, taken from the debug
			// setting.
			if (YCache.Cache.StartDebug)
			{
				Manager.Device.bootstrap_start2(ip, port, license, dev, xml, true);
			}
			else
			{
				Manager.Device.bootstrap_start2(ip, port, license, dev, xml, false);
			}
		}

		#region 节点信息

		public string NodeAddress { get; set; }//cfg文件目录
		public string NodeEcuFile { get; set; }//lua文件目录
		public string NodePubFile { get; set; }//xml端口

		/// <summary>
		/// IAP持久化数据库lua文件名称 由路径或者文件名 不含路径，这种场合，是蓝牙文件的持久化方式。
		/// 持久化是指：flash 或文件方式存储，考虑效率问题推荐flash，主要利于产品片上升级等：
		/// 如新增lua，部分修改lua，替换lua等
		/// </summary>
		public string IcDeviceName { get; set; }

		/// <summary>
		/// 旧的连接方式的 不考虑
		/// </summary>
		public string IcOldDeviceName { get; set; }

		/// <summary>
		/// 数据库文件，文件方式有效 与IcDeviceName配套作用 flash 应用方式mIcTxtPath == NULL
		/// </summary>
		public string IcTxtPath { get; set; }

		/// <summary>
		/// 每帧数据最大字节数 取决于硬件等 也非常有用 目前=102
		/// </summary>
		public int IcDeviceBufferSize { get; set; }

		/// <summary>
		/// 是否有设备功能列表，通过init_error表示是否load过 ，配合loadDevName使用
		/// </summary>
		public bool HasLoadDev { get; set; }

		/// <summary>
		/// 是否加载过功能列表 给蓝牙用的 有的盒子没有模式选择 大多数情况下 不需要用 蓝牙专用
		/// </summary>
		public bool HasLoadDev2 { get; set; }

		/// <summary>
		/// 设备功能文件名不含路径，动态加载方式，文件路径可以动态通过持久化lua传递过来 通过init_error()头函数传进来设置，
		/// 等做脚本升级或测试使用 可以不用
		/// </summary>
		public string LoadDevName { get; set; }

		#endregion
		#region 虚拟业务数据

		/// <summary>
		/// 授权接口库 比如FREE之类 Eface.bootStrap(this,"192.168.1.6",(short)6001,"FREE"...cookie);
		/// </summary>
		public string BusinessLicense { get; set; }

		/// <summary>
		/// bootStrap(this,"192.168.1.6",(short)6001,"FREE"...cookie);
		/// </summary>
		public string BusinessDevFile { get; set; }

		/// <summary>
		/// bootStrap(this,"192.168.1.6",(short)6001,"FREE"..."0b_c7_0c_08"...cookie);
		/// </summary>
		public string BusinessFunctionId { get; set; }

		/// <summary>
		/// bootStrap(this,"192.168.1.6",(short)6001,"FREE"..."DAILIN_16"...cookie);
		/// </summary>
		public string BusinessCarType { get; set; }
		/// <summary>
		/// bootStrap(this,"192.168.1.6",(short)6001,"FREE"..."DAILIN_16"..."总线模块.c3"cookie);
		/// </summary>
		public string BusinessModuleName { get; set; }
		/// <summary>
		/// 自定义xml 特殊启动需要
		/// </summary>
		public string BusinessXml { get; set; }
		#endregion

		#region 设备连接状态相关
		/// <summary>
		/// Both flags read is_binded live from the device, so they are always opposites and never
		/// cached.
		/// </summary>
		public bool IsBindStatusBios => Device.is_binded();
		public bool IsBindStatusNone => !Device.is_binded();
		public bool IsOnBios => Device.is_BIOS();
		/// <summary>
		/// Business mode is defined as anything not in BIOS.
		/// </summary>
		public bool IsOnBusiness => !IsOnBios;
		#endregion

	}
}
