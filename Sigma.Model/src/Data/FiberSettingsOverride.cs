namespace Sigma.Model.Data
{
    public class FiberSettingsOverride : ISettingsOverride
    {
        // This method handle the case when SettingsFx.bin
        // file has a fiber cable but not appropriate to 
        // the given probe. The fiber cable type and probe
        // type combination needs to be consistent.
        public void ChangeConsolidatedSettings(IDataStorage<ConsolidatedSettings> setting, DualDeviceInfoManaged dualdev)
        {
            // Only the fetched copy is changed; nothing is written unless a switch occurs.
            ConsolidatedSettings consoleSettings = setting.FetchData();

            // The cable type is read once before the switches, so at most one of the two branches
            // below runs.
            FiberCableType currCableType = consoleSettings.TestSettingsFx.fiber_cable.CableType;
            SYNELOR_ProbeType currProbeType = dualdev.NearDeviceInfo.probeInfo.probeType;
            bool shouldSave = false;

            // MMF - SMF Switch
            if (currCableType == FiberCableType.MMF &&
                FiberDictionary.IsSMProbe(currProbeType) == true)
            {
                // Instantiate and populate new cable info.
                consoleSettings.TestSettingsFx.fiber_cable = FiberCableDbData.GetContainer();
                // A new container replaces the old cable, so no field of the previous cable is
                // carried over.
                consoleSettings.TestSettingsFx.fiber_cable.Name = "OS1";
                consoleSettings.TestSettingsFx.fiber_cable.Manufacturer = "Generic SMF";
                consoleSettings.TestSettingsFx.fiber_cable.CableType = FiberCableType.SMF;
                consoleSettings.TestSettingsFx.fiber_cable.PerformanceGrade = FiberCableGradeType.OS1;
                shouldSave = true;
            }

            // SMF - MMF Switch
            if (currCableType == FiberCableType.SMF &&
                FiberDictionary.IsMMProbe(currProbeType) == true)
            {
                // Instantiate and populate new cable info.
                consoleSettings.TestSettingsFx.fiber_cable = FiberCableDbData.GetContainer();
                consoleSettings.TestSettingsFx.fiber_cable.Name = "OM1_50";
                consoleSettings.TestSettingsFx.fiber_cable.Manufacturer = "Generic MMF";
                consoleSettings.TestSettingsFx.fiber_cable.CableType = FiberCableType.MMF;
                consoleSettings.TestSettingsFx.fiber_cable.PerformanceGrade = FiberCableGradeType.OM1_50;
                shouldSave = true;
            }

            // Save to file.
            if (shouldSave == true)
            {
                // Always set fiber cable RI to 1.493 to accomodate
                // new fiber cable but only to probe type mismatch.
                consoleSettings.TestSettingsFx.fiber_cable.RefractiveIndex = ModelFxConstants.REFRACTIVE_IDX_DEFAULT;
                // Only called after a cable switch, which leaves a matching cable in place.
                setting.PushDataToFile(consoleSettings);
            }
        }
    }
}
