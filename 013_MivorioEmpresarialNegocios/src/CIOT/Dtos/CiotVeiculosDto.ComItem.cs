/*
 * Holds one vehicle entry of a CIOT item as plain settable properties, with no logic of its own.
 */
using System;

namespace Mivorio.Empresarial.Negocios.CIOT.Dtos
{
    public class CiotVeiculosDto
    {
        /// <summary>
        /// Nullable, so an entry can exist without this code, while CodigoCiot and CodigoItem are
        /// plain ints that stay zero when not set.
        /// </summary>
        public int? Codigo { get; set; }
        public int CodigoCiot { get; set; }
        public int CodigoItem { get; set; }
        public int? CodigoVeiculo { get; set; }
        public string DescricaoVeiculo { get; set; }
        public string DescricaoPlacaVeiculo { get; set; }
        public string DescricaoAnttRntrcVeiculo { get; set; }
        public string NumeroEixos { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public string NomeUsuarioAtualizou { get; set; }
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataAtualizacao { get; set; }
    }
}
