namespace Mivorio.Empresarial.Utilitarios.CertificadosDigital
{
    /// <summary>
    /// Singleton do Certificado Digital do Aplicativo
    /// </summary>
    public class CertificadoDigitalServico : CertificadoDigitalBase
    {
        #region [ Singleton ]
        private static CertificadoDigitalBase _instancia;
        /// <summary>
        /// The first access builds the instance and opens the dialog; selection is optional, so
        /// Certificado may be null.
        /// </summary>
        public static CertificadoDigitalBase ObterInstancia { get { return _instancia ?? (_instancia = new CertificadoDigitalServico()); } }
        /// <summary>
        /// Construtor de Instância do Certificado Digital
        /// </summary>
        public CertificadoDigitalServico() : base(false) { }
        #endregion
    }
}
