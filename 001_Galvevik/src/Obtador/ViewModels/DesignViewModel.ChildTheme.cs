namespace Obtador.ViewModels {
    
    
    public partial class DesignViewModel {
        
        /// <summary>
        /// Marks the child theme as applied, so the THEME_ getters call this only once.
        /// </summary>
        private void ApplyChildTheme() {
            this.appliedChildTheme = true;
        }
    }
}
