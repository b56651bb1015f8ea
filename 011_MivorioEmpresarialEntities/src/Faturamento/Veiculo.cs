/*
 * Maps a carrier vehicle row of TBL_ENTIDADES_VEICULOS: the owning transporter, description,
 * driver name, plate and plate state, ANTT number, axle count and audit fields.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    [Table(Name = "TBL_ENTIDADES_VEICULOS")]
    public class Veiculo : IEntidadeBase
    {
        [Column(Name = "CD_VEICULO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public int CodigoTransportador { get; set; }

        [Column(Name = "DS_VEICULO")]
        public string Descricao { get; set; }

        [Column(Name = "DS_MOTORISTA")]
        public string DescricaoMotorista { get; set; }

        [Column(Name = "NR_PLACA")]
        public string NumeroPlaca { get; set; }

        /// <summary>
        /// Nullable, so a plate without a state code stays null.
        /// </summary>
        [Column(Name = "CD_UF_PLACA")]
        public int? CodigoUFPlaca { get; set; }

        [Column(Name = "NR_ANTT")]
        public string NumeroANTT { get; set; }

        /// <summary>
        /// Nullable, so an unknown axle count is distinct from zero.
        /// </summary>
        [Column(Name = "NR_EIXOS")]
        public int? NumeroEixos { get; set; }

        /// <summary>
        /// The audit columns use the same CD_USUARIO, CD_USUARIOAT, DT_CADASTRO and DT_ATUALIZACAO
        /// names as the other mapped tables here.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
    }
}
