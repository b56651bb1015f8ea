/*
 * Maps a row of TBL_NOTAS_EMITIDAS_NF_PRODUTOR_REFERENCIADO through LINQ to SQL mapping
 * attributes. Each row records a producer invoice that an issued note references: its series,
 * document number and emission date, plus the users and dates of creation and update. CD_NOTA has
 * the same name as the primary key column of TBL_NOTAS_EMITIDAS.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_NF_PRODUTOR_REFERENCIADO")]
    public class NotaFiscalProdutorReferenciado : INotaFiscalReferenciada
    {
        /// <summary>
        /// The key is CD_ID rather than CD_NOTA, so this mapping does not limit a note to one
        /// referenced producer invoice.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

        [Column(Name = "CD_SINTEGRA")]
        public int CodigoSintegra { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DS_SERIE")]
        public string Serie { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Non-nullable, unlike Emissao in NotaFiscalReferenciada, so an unset value stays
        /// DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string Documento { get; set; }
    }
}
