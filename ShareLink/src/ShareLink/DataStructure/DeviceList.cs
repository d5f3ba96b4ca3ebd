/*
 * Keeps a list of discovered peers in which each DeviceInfo merges the ways one peer can be
 * reached, one slot per ServiceType. A CCF STCSession or a TCPServiceInfo becomes a DeviceInfo
 * keyed by a session ID; DeviceList.AddDevice merges it into an existing entry with the same key
 * or appends it, and RemoveDevice clears one service slot, dropping the device once no slot is
 * left. ServiceCount has to stay equal to the number of non-null slots, which the add and remove
 * methods maintain.
 */
using Intel.STC.Api;
using ShareLink.TCP;
using System;
using System.Collections.Generic;

namespace ShareLink.DataStructure
{

    public enum ServiceType
    {
        //Ccf Ver.
        CCF = 0,
        //TCP Ver.
        TCP
    }

    public class DeviceInfo
    {
        public string UserName { get; set; }

        public string SessionID;

        /// <summary>
        /// One entry per ServiceType, indexed by the enum's integer value (CCF 0, TCP 1), so the
        /// array length follows the enum's member count.
        /// </summary>
        private object[] SupportService = new object[DefineServiceCount];

        private int ServiceCount;

        public static int DefineServiceCount
        {
            get
            {
                return Enum.GetNames(typeof(ServiceType)).Length;
            }
        }

        public int SupportServiceCount
        {
            get
            {
                return ServiceCount;
            }
        }

        /// <summary>
        /// A service of any other type is ignored, leaving a device with no services and a null
        /// SessionID.
        /// </summary>
        public DeviceInfo(object service)
        {
            AddSupportService(service);
        }

        public void AddSupportService(object service)
        {
            if (service is STCSession)
            {
                STCSession session = service as STCSession;
                UserName = session.User.Name;
                SessionID = session.Id.ToString();
                AddServiceByType(ServiceType.CCF, service);
            }
            else if (service is TCPServiceInfo)
            {
                TCPServiceInfo tcpDevice = service as TCPServiceInfo;
                UserName = tcpDevice.Name;
                // A TCP peer without a session ID is keyed by its user ID instead.
                SessionID = tcpDevice.SessionID == null ? tcpDevice.UserID : tcpDevice.SessionID;
                AddServiceByType(ServiceType.TCP, service);
            }
        }

        /// <summary>
        /// Counts a slot only when it goes from empty to filled, so replacing a service of the same
        /// type leaves ServiceCount unchanged.
        /// </summary>
        public void AddServiceByType(ServiceType type, object service)
        {
            if (SupportService[(int)type] == null)
            {
                ServiceCount++;
            }
            SupportService[(int)type] = service;
        }

        public void RemoveServiceByType(ServiceType type)
        {
            if (SupportService[(int)type] != null)
            {
                SupportService[(int)type] = null;
                ServiceCount--;
            }
        }

        public object GetServiceByType(ServiceType type)
        {
            return SupportService[(int)type];
        }

        /// <summary>
        /// Returns the first filled slot in enum order, so CCF is preferred over TCP when both
        /// exist; null when none is set.
        /// </summary>
        public object GetPerferService()
        {
            for (int i = 0; i < DefineServiceCount; i++)
            {
                if (SupportService[i] != null)
                {
                    return SupportService[i];
                }
            }
            return null;
        }

        public override string ToString()
        {
            string result = "DeviceInfo:{UserName: " + UserName + "SessionId: " + SessionID;
            for (int i = 0; i < DefineServiceCount; i++)
            {
                result += ((ServiceType)i).ToString() + ": " + SupportService[i];
            }
            result += "}";
            return result;
        }
    }

    public class DeviceList
    {
        private List<DeviceInfo> _DeviceList = null;

        public DeviceList()
        {
            _DeviceList = new List<DeviceInfo>();
        }

        public List<DeviceInfo> GetDeviceList()
        {
            return _DeviceList;
        }

        public void AddDevice(DeviceInfo device)
        {
            // Devices match by SessionID using string equality; on a match only the new services
            // are copied over, and the existing entry's UserName and SessionID stay as they were.
            int deviceIndex = FindDeviceAtList(device.SessionID);
            if (deviceIndex != -1)
            {
                UpdateDeviceSupportService(_DeviceList[deviceIndex], device);
            }
            else
            {
                _DeviceList.Add(device);
            }
        }

        private void UpdateDeviceSupportService(DeviceInfo device, DeviceInfo deviceWithNewService)
        {
            for (int i = 0; i < DeviceInfo.DefineServiceCount; i++)
            {
                object service = deviceWithNewService.GetServiceByType((ServiceType)i);
                if (service != null)
                {
                    device.AddServiceByType((ServiceType)i, service);
                }
            }
        }

        /// <summary>
        /// Returns -1 when no entry matches; a null key matches an entry whose SessionID is also
        /// null.
        /// </summary>
        private int FindDeviceAtList(string sessionid)
        {
            return _DeviceList.FindIndex(
                delegate (DeviceInfo deviceInfo)
                {
                    return deviceInfo.SessionID == sessionid;
                }
            );
        }

        public void RemoveDevice(object service)
        {
            if (service == null)
            {
                return;
            }
            else if (service is STCSession)
            {
                STCSession session = service as STCSession;
                RemoveDeviceByType(ServiceType.CCF, session.Id.ToString());
            }
            else if (service is TCPServiceInfo)
            {
                TCPServiceInfo tcpDevice = service as TCPServiceInfo;
                // Looked up by the same key AddSupportService stored the device under.
                RemoveDeviceByType(ServiceType.TCP, tcpDevice.SessionID == null ? tcpDevice.UserID : tcpDevice.SessionID);
            }
        }

        private void RemoveDeviceByType(ServiceType type, string ssid)
        {
            int deviceIndex = FindDeviceAtList(ssid);
            if (deviceIndex != -1)
            {
                RemoveDeviceSupportService(type, _DeviceList[deviceIndex]);
            }
        }

        /// <summary>
        /// Once the last service is gone, the device itself is removed from the list.
        /// </summary>
        private void RemoveDeviceSupportService(ServiceType type, DeviceInfo device)
        {
            device.RemoveServiceByType(type);
            if (device.SupportServiceCount == 0)
            {
                _DeviceList.Remove(device);
            }
        }

        public void ClearTCPDevice()
        {
            // Walks backwards because RemoveDeviceSupportService may remove the current entry, and
            // a forward loop would then skip the next device.
            for (int i = _DeviceList.Count - 1; i >= 0; i--)
            {
                RemoveDeviceSupportService(ServiceType.TCP, _DeviceList[i]);
            }
        }
    }
}
