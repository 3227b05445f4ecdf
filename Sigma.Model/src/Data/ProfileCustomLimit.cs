/*
 * Manages user limit files. Building any instance first copies the template files through the
 * abstract hook, and after that the object lists the files, imports one from USB and deletes one
 * or all of them. CustomLimitCopper works on fixed device directories and handles limits as .csv
 * files with a matching .dat file. DummyCustomLimit changes nothing: it reports success and
 * returns an empty list.
 */
using System.Collections.Generic;
using Sigma.Model.Utilities;


namespace Sigma.Model.Data {
	public abstract class ABaseCustomLimits  {
		protected const string CUSTOM_LIMIT_FILE_EXT_WITH_ASTERSK = "*.csv";
		protected const string CUSTOM_LIMIT_FILECSV_EXT = ".csv";
		protected const string CUSTOM_LIMIT_FILEDAT_EXT = ".dat";

		/// <summary>
		/// A virtual call made from the base constructor, so the override runs before any derived
		/// constructor body. It must rely only on constants or field initialisers. The copy is
		/// repeated for every new instance.
		/// </summary>
		public ABaseCustomLimits() {
			CopyTemplatesUnconditionally();
		}

		protected abstract void  CopyTemplatesUnconditionally();
		public abstract bool  CopyFromUsb(string nameOnly);
		public abstract List<string> GetSortedList();
		public abstract bool Delete(string nameToBeTrimmed);
		public abstract bool DeleteAll();
	}




	public class CustomLimitCopper : ABaseCustomLimits {
		/// <summary>
		/// Limit files are listed, imported and deleted here; the templates come from
		/// TEMPLATE_CUSTOM_LIMIT_DIR and imports come from USB_CUSTOM_LIMIT_PATH.
		/// </summary>
		private const string CUSTOM_LIMIT_DIR =  "\\ResidentFlash2\\SigmaData\\CustomCopperLimit\\";
		private const string USB_CUSTOM_LIMIT_PATH = "\\Hard Disk\\CustomLimits\\";
		private const string TEMPLATE_CUSTOM_LIMIT_DIR = "\\ResidentFlash\\Limits\\Copper\\CopperCustomLimits\\";

		protected override void CopyTemplatesUnconditionally() {
			FileHelper.CopyAllFilesFromDirectoryToAnotherDirectory(TEMPLATE_CUSTOM_LIMIT_DIR, CUSTOM_LIMIT_DIR);
		}

		public override List<string> GetSortedList() {
			return FileHelper.GetFileList(CUSTOM_LIMIT_DIR, CUSTOM_LIMIT_FILE_EXT_WITH_ASTERSK, false, true);
		}

		public override bool CopyFromUsb(string nameOnly) {
			// Only <nameOnly>.csv is taken from the USB folder. Any .dat file belonging to the
			// limit is not copied.
			return FileHelper.CopyFile(USB_CUSTOM_LIMIT_PATH, CUSTOM_LIMIT_DIR, nameOnly + CUSTOM_LIMIT_FILECSV_EXT, true);
		}

		/// <summary>
		/// Deletes both the .csv file and its .dat companion for the trimmed name. It returns true
		/// whether or not either file existed.
		/// </summary>
		public override bool Delete(string nameToBeTrimmed) {
			var fullName = CUSTOM_LIMIT_DIR + StringHelper.SafeTrimmer(nameToBeTrimmed);
			string fileToDelete = fullName + CUSTOM_LIMIT_FILECSV_EXT;
			FileHelper.DeleteUnconditional(fileToDelete);
			fileToDelete = fullName + CUSTOM_LIMIT_FILEDAT_EXT;
			FileHelper.DeleteUnconditional(fileToDelete);
			return true;
		}

		public override bool DeleteAll() {
			// Empties the folder by recreating it. The templates come back only when the next
			// instance is constructed.
			DirectoryHelper.ReCreateDirectoryUnconditional(CUSTOM_LIMIT_DIR);
			return true;
		}
	}




	public class DummyCustomLimit : ABaseCustomLimits {
		protected override void CopyTemplatesUnconditionally() { }
		public override bool CopyFromUsb(string nameOnly) {
			return true;
		}

		public override List<string> GetSortedList() {
			return new List<string>();
		}

		public override bool Delete(string nameToBeTrimmed) {
			return true;
		}

		public override bool DeleteAll() {
			return true;
		}
	}
}
