// Stand-in for the model's file storage of settings and lists (DataStorage<T>) and for the
// defaults it starts from (DefaultDataStorageProvider), written from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Keeps one object of T in a protobuf file. With the memory cache on, the object read first
    /// (or pushed last) is handed out again without reading the file; a missing or unreadable
    /// file gives the type's default object.
    /// </summary>
    public class DataStorage<T> : IDataStorage<T>
    {
        private readonly string mFilename;
        private readonly bool mUseCachedMem;
        private readonly ISimpleStreamSerializer mSerializer = new ProtobufBinarySerializer();
        private readonly object mLock = new object();
        private readonly List<DelegateVoidReturnVoidParam> mOnChanged = new List<DelegateVoidReturnVoidParam>();
        private T mCached;

        public DataStorage(string filename)
            : this(filename, true)
        {
        }

        public DataStorage(string filename, bool useCachedMem)
        {
            mFilename = filename;
            mUseCachedMem = useCachedMem;
        }

        public T FetchData()
        {
            lock (mLock)
            {
                if (mUseCachedMem && mCached != null)
                {
                    return mCached;
                }
                T data = default(T);
                if (File.Exists(mFilename) || File.Exists(mFilename + "protobackup"))
                {
                    try
                    {
                        data = mSerializer.Deserialize<T>(mFilename);
                    }
                    catch (Exception ex)
                    {
                        TraceLoggerFactory.GetITraceLogger().WriteString("DataStorage read failed " + mFilename + ": " + ex.Message);
                    }
                }
                if (data == null)
                {
                    data = DefaultDataStorageProvider.CreateDefaultTestSettingManaged<T>();
                }
                if (mUseCachedMem)
                {
                    mCached = data;
                }
                return data;
            }
        }

        public bool PushDataToFile(T data)
        {
            bool ok;
            lock (mLock)
            {
                try
                {
                    string dir = Path.GetDirectoryName(mFilename);
                    if (!string.IsNullOrEmpty(dir))
                    {
                        DirectoryHelper.CreateDirectoryIfNotExistOnly(dir);
                    }
                    mSerializer.Serialize<T>(mFilename, data);
                    ok = true;
                }
                catch (Exception ex)
                {
                    TraceLoggerFactory.GetITraceLogger().WriteString("DataStorage write failed " + mFilename + ": " + ex.Message);
                    ok = false;
                }
            }
            notifyChanged();
            return ok;
        }

        public bool PushDataToMemoryAndFile(T data)
        {
            lock (mLock)
            {
                mCached = data;
            }
            return PushDataToFile(data);
        }

        /// <summary>
        /// The delegate is called after each push.
        /// </summary>
        public void AddDelegateVoidReturnVoidParam(DelegateVoidReturnVoidParam d)
        {
            lock (mLock)
            {
                mOnChanged.Add(d);
            }
        }

        private void notifyChanged()
        {
            DelegateVoidReturnVoidParam[] list;
            lock (mLock)
            {
                list = mOnChanged.ToArray();
            }
            foreach (DelegateVoidReturnVoidParam d in list)
            {
                d();
            }
        }
    }

    /// <summary>
    /// Default objects of the stored types: the type's GetContainer / GetEmptyContainer when it
    /// has one, else a new object; test settings get filled containers.
    /// </summary>
    public static class DefaultDataStorageProvider
    {
        public const string STR_UNSPECIFIED = "Unspecified";

        public static T CreateDefaultTestSettingManaged<T>()
        {
            object o;
            if (typeof(T) == typeof(ConsolidatedSettings))
            {
                o = createDefaultConsolidatedSettings();
            }
            else if (typeof(T) == typeof(ProjectSettingsData))
            {
                ProjectSettingsData p = ProjectSettingsData.GetContainer();
                p.SiteData = Factory_SiteDataDefault();
                p.Operator = STR_UNSPECIFIED;
                o = p;
            }
            else
            {
                o = createByContainerMethod(typeof(T));
            }
            return (T)o;
        }

        /// <summary>
        /// The hierarchy of a result whose label names none: every level "Unspecified" (the
        /// database stores a result only with every level filled; a label filter sets some).
        /// </summary>
        public static CableHierarchy Factory_GetCableHierarchy()
        {
            CableHierarchy h = CableHierarchy.GetContainer();
            h.BuildingName = h.Floor = h.Room = h.Rack = h.Panel = h.Pathway = h.Position = h.Bundle = STR_UNSPECIFIED;
            return h;
        }

        public static SiteDbData Factory_SiteDataDefault()
        {
            SiteDbData s = SiteDbData.GetContainer();
            s.Name = STR_UNSPECIFIED;
            return s;
        }

        private static ConsolidatedSettings createDefaultConsolidatedSettings()
        {
            ConsolidatedSettings c = new ConsolidatedSettings();
            c.TestSettingsCu = TestSettingsDataCu.GetContainer();
            c.TestSettingsFx = TestSettingsDataFx.GetContainer();
            c.TestSettingsMPO = TestSettingsDataMPO.GetContainer();
            c.AutoTestInfoManaged = AutoTestInfoCommonManaged.GetEmptyContainer();
            c.AutoTestInfoManaged.siteData = Factory_SiteDataDefault();
            c.AutoTestInfoManaged.cableHierarchy = Factory_GetCableHierarchy();
            return c;
        }

        private static object createByContainerMethod(Type t)
        {
            foreach (string name in new string[] { "GetContainer", "GetEmptyContainer" })
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
                if (m != null && t.IsAssignableFrom(m.ReturnType))
                {
                    return m.Invoke(null, null);
                }
            }
            return Activator.CreateInstance(t, true);
        }
    }
}
