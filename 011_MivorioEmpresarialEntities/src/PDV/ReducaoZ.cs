/*
 * Maps one record of TBL_PDV_REDUCAO_Z: the printer code, movement and reduction dates, starting
 * document number, restart counter, transmission outcome and audit fields. No interface is
 * implemented, so it stands apart from the IEntidadeBase entities.
 */
namespace Mivorio.Empresarial.Entities.PDV
{
    using System;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// Classe de <see cref="ReducaoZ"/>.
    /// </summary>
    [Table(Name = "TBL_PDV_REDUCAO_Z")]
    public class ReducaoZ
    {
        /// <summary>
        /// The key column is CD_LANCAMENTO, exposed as Codigo; ReducaoZAliquotasIcms rows carry a
        /// CD_LANCAMENTO column of the same name.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Pega ou define NumeroDocumentoInicial.
        /// </summary>
        [Column(Name = "NR_DOCUMENTO_INICIAL")]
        public int NumeroDocumentoInicial { get; set; }

        [Column(Name = "CD_IMPRESSORA")]
        public int CodigoImpressora { get; set; }

        [Column(Name = "DT_MOVIMENTO")]
        public DateTime DataMovimento { get; set; }

        [Column(Name = "DT_REDUCAO_Z")]
        public DateTime DataReducaoZ { get; set; }

        /// <summary>
        /// Transmitida is a non-null bool, while the status code and error text beside it may be
        /// null, so code must not assume a status exists when the flag is set.
        /// </summary>
        [Column(Name = "X_TRANSMITIDA")]
        public bool Transmitida { get; set; }

        [Column(Name = "CD_STATUS_TRANSMISSAO")]
        public int? CodigoStatusTransmissao { get; set; }

        [Column(Name = "DS_ERRO_TRANSMISSSAO")]
        public string DescricaoErroTransmissao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Stored as a plain int with no range check in this class.
        /// </summary>
        [Column(Name = "NR_CONTADOR_REINICIO")]
        public int NumeroContadorReinicio { get; set; }
    }
}
