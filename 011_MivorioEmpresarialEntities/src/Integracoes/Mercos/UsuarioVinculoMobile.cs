/*
 * Links a user of a company and branch to a mobile API record with an integration date. The class
 * carries no mapping attributes.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Mercos
{
    using System;

    public class UsuarioVinculoMobile
    {
        public int Codigo { get; set; }
        public long CodigoMobileApi { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public DateTime DataIntegracao { get; set; }
        /// <summary>
        /// Nullable, unlike the other codes, so a link can exist without a mobile user code.
        /// </summary>
        public int? CodigoMobileUsuario { get; set; }
    }
}
