/*
 * Holds one vehicle attached to a CIOT through CodigoCiot. The table-to-DTO map ignores the
 * description, the RNTRC text, the plate and the axle count. NumeroEixos is a string here, not a
 * number.
 */
using System;

namespace Mivorio.Empresarial.Negocios.CIOT.Dtos
{
    public class CiotVeiculosDto
    {
        public int? Codigo { get; set; }
        public int CodigoCiot { get; set; }
        public int? CodigoVeiculo { get; set; }
        public string DescricaoVeiculo { get; set; }
        public string DescricaoAnttRntrcVeiculo { get; set; }
        public string DescricaoPlacaVeiculo { get; set; }
        public string NumeroEixos { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public string NomeUsuarioAtualizou { get; set; }
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataAtualizacao { get; set; }
    }
}
