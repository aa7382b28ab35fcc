namespace Ixberex
{
    /// <summary>
    /// 存档数据基类（是类，不是接口）。Subclasses keep their saved state in public fields; this base
    /// has no public field or property, so LitJson writes nothing of it. Each object starts with a
    /// recorder of its own; the game's classes swap in a shared one with SetDirtyRecorder, and the
    /// objects nested in one saved root must share the root's recorder to be saved with it.
    /// </summary>
    public class IDataClass
    {
        private DataDirtyRecorder m_DirtyRecorder = new DataDirtyRecorder();

        protected void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_DirtyRecorder = recorder;
        }

        public void SetDataDirty()
        {
            m_DirtyRecorder.SetDirty();
        }

        /// <summary>
        /// Called on a new save (no file, or one that could not be read), before OnDataLoadFinish.
        /// </summary>
        public virtual void InitWithEmptyData()
        {

        }

        /// <summary>
        /// Called after every load, read or new.
        /// </summary>
        public virtual void OnDataLoadFinish()
        {

        }

        internal int GetChangeCount()
        {
            return m_DirtyRecorder.changeCount;
        }
    }
}
