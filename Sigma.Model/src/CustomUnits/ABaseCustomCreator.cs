/*
 * Keeps a list container saved in one file and lets callers add, look up, delete or reset its
 * elements. ABaseCustomCreator does this generically on top of AbstractListManager, with caching
 * turned off. CustomCableCreator fills in the hooks for a list of CableDbData held in
 * CustomCopperCableDbData. Each changing operation follows the same order: fetch the container
 * with GetDataList, change it in memory, then write the whole container back with
 * PushDataToListToFile.
 */
namespace Sigma.Model.CustomUnits
{
    using System.Collections.Generic;
    using System.IO;
    using Sigma.Model.Data;

    #region Custom Cable Creator
    /// <summary>
    /// The protected hooks are the only way the generic methods touch the container. A subclass
    /// maps them onto its own list so that count, index-based name lookup and removal all refer to
    /// the same sequence.
    /// </summary>
    public abstract class ABaseCustomCreator<Tdb,Telem> : AbstractListManager<Tdb,Telem>
    {
        protected abstract Tdb protGetNewContainer();
        protected abstract bool protDoesDbContainsData(Tdb db, Telem data);
        protected abstract void protAddDataToDb(Tdb db, Telem data);
        protected abstract int protGetDataListCount(Tdb db);
        protected abstract void protResetDbDefaultList(Tdb db);
        protected abstract Telem protGetElementFromList(Tdb db, string key);
        protected abstract string protGetNameElementFromDb(Tdb db, int idx);
        protected abstract void protRemoveNameElementFromDb(Tdb db, int idx);

        /// <summary>
        /// Passes false for useCachedMem to the base. If the file does not exist yet, an empty
        /// container is written to it at once, so the first read has a file to load.
        /// </summary>
        public ABaseCustomCreator(string filename) 
            :base(filename,false) // not to cache the mem.
        {
            if (!File.Exists(filename))
            {
                Tdb container = protGetNewContainer();
                this.PushDataToListToFile(container);
            }
        }

        /// <summary>
        /// Every element passes verification here, since null is returned for all inputs.
        /// </summary>
        public override string VerifyName(Telem data)
        {
            return null;
        }

        /// <summary>
        /// Writes nothing when protDoesDbContainsData already reports the element. Otherwise the
        /// element is appended and the whole container is saved.
        /// </summary>
        public override void AddDataToListThenVerifyAndPushToFile(Telem data, bool addEvenifExist)
        {
            Tdb container = this.GetDataList();

            // already existed?
            if (this.protDoesDbContainsData(container, data))
            {
                // do nothing and return;
                return;
            }

            // add it.
            this.protAddDataToDb(container, data);
            this.PushDataToListToFile(container);
        }

        /// <summary>
        /// An already empty list is left alone and the file is not rewritten. A non-empty one is
        /// replaced by the subclass's default list and then saved.
        /// </summary>
        public override void DeleteAllDataAndResetDefaultList()
        {
            Tdb container = GetDataList();
            if (this.protGetDataListCount(container) > 0)
            {
                this.protResetDbDefaultList(container);
                PushDataToListToFile(container);
            }
        }

        public override Telem GetElementFromList(string key)
        {
            Tdb container = this.GetDataList();
            return this.protGetElementFromList(container, key);
        }

        public override void DeleteElementsAndPushToFile(string[] key)
        {
            if (key != null)
            {
                Tdb db = this.GetDataList();
                foreach (string name in key)
                {
                    // remove until none found with that name.
                    for (int i = 0; i < this.protGetDataListCount(db); i++)
                    {
                        if( this.protGetNameElementFromDb(db,i).Equals(name))
                        {
                            this.protRemoveNameElementFromDb(db,i);
                            // The loop's i++ turns -1 into 0, so the scan restarts from the front
                            // after each removal and no shifted element is skipped. For example,
                            // [A, B, A] minus A: remove at 0 gives [B, A], rescan finds A at 1,
                            // and the result is [B].
                            i = -1; // start all over again so index will be zero.
                        }
                    }
                }

                // Saved once after all names are processed. A null key array skips both the
                // removal and the save.
                PushDataToListToFile(db);
            }
        }
    }
	
	

    public class CustomCableCreator : ABaseCustomCreator<CustomCopperCableDbData,CableDbData>
    {
        public CustomCableCreator(string filename)
            : base(filename)
        {
        }

        /// <summary>
        /// A missing container, or one whose list is null, is replaced by a fresh empty one. That
        /// replacement is not written to the file.
        /// </summary>
        public override CustomCopperCableDbData GetDataList()
        {
            CustomCopperCableDbData container =  base.GetDataList();
            if (container == null || container.CustomCables == null)
            {
                container = CustomCopperCableDbData.GetContainer();
            }
            return container;
        }

        protected override CustomCopperCableDbData  protGetNewContainer()
        {
            return CustomCopperCableDbData.GetContainer();
        }

        protected override bool  protDoesDbContainsData(CustomCopperCableDbData db, CableDbData data)
        {
            // Uses List.Contains, so whether a cable counts as already present follows
            // CableDbData's Equals.
            return db.CustomCables.Contains(data);
        }

        protected override void  protAddDataToDb(CustomCopperCableDbData db, CableDbData data)
        {
            db.CustomCables.Add(data);
        }

        protected override int  protGetDataListCount(CustomCopperCableDbData db)
        {
            return db.CustomCables.Count;
        }

        protected override void  protResetDbDefaultList(CustomCopperCableDbData db)
        {
            db.CustomCables = new List<CableDbData>();
        }

        /// <summary>
        /// Returns the first cable whose Name equals key, or null when none matches.
        /// </summary>
        protected override CableDbData protGetElementFromList(CustomCopperCableDbData db, string key)
        {
            foreach (CableDbData cbl in db.CustomCables)
            {
                if (cbl.Name.Equals(key))
                {
                    return cbl;
                }
            }
            return null;
        }

        protected override string  protGetNameElementFromDb(CustomCopperCableDbData db, int idx)
        {
            return   db.CustomCables[idx].Name;
        }

        protected override void  protRemoveNameElementFromDb(CustomCopperCableDbData db, int idx)
        {
            db.CustomCables.RemoveAt(idx);
        }

        
    }
    
    #endregion
}
