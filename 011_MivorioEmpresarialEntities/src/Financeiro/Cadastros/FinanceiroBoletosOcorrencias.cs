/*
 * Maps a bank-slip occurrence row of TBL_FINANCEIRO_BOLETOS_OCORRENCIAS. Each row holds an
 * occurrence code and text for a bank number, the situation to assign, whether the title is
 * written off, and audit fields.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro.Cadastros
{
    [Table(Name = "TBL_FINANCEIRO_BOLETOS_OCORRENCIAS")]
    public class FinanceiroBoletosOcorrencias : IEntidadeBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Stored as a string, so a code such as 02 stays 02 rather than becoming 2.
        /// </summary>
        [Column(Name = "CD_OCORRENCIA")]
        public string CodigoOcorrencia { get; set; }

        [Column(Name = "DS_OCORRENCIA")]
        public string DescricaoOcorrencia { get; set; }

        /// <summary>
        /// Also a string, so bank numbers with leading zeros stay intact.
        /// </summary>
        [Column(Name = "NR_BANCO")]
        public string NumeroBanco { get; set; }

        /// <summary>
        /// A plain int, with no enum here to name its values.
        /// </summary>
        [Column(Name = "NR_ATRIBUIR_SITUACAO")]
        public int NumeroAtribuirSituacao { get; set; }

        [Column(Name = "X_BAIXAR_TITULO")]
        public bool IsBaixarTitulo { get; set; }
    }
}
