namespace WELRARIO.Entity.Factory
{
    /// <summary>
    /// An object the Recycler can keep for reuse, pooled under its recycle type.
    /// </summary>
    public interface IRecyclableObject
    {
        /// <summary>Pool key; objects with the same key are interchangeable.</summary>
        string GetRecycleType();

        /// <summary>Frees the object for good when the Recycler empties its pools.</summary>
        void Dispose();
    }
}
