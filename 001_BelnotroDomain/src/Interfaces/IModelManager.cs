namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Model Manager Interface
    /// </summary>
    public interface IModelManager
    {
        //--------------------------------------------------------------
        #region Global Methods

        /// <summary>
        /// Default Models check
        /// </summary>
        void DefaultModelsCheck();

        #endregion Global Methods
    }
}
