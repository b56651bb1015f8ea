/*
 * Maps one row of TBL_CONFIGURACOES_PESQUISAS through LINQ to SQL attributes, keyed by CD_ID. Each
 * row holds the settings for one column of a named grid on a search form, together with a user
 * code. The class has no logic, so reads and writes depend entirely on the data context that uses
 * it.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaCompra
{
    [Table(Name = "TBL_CONFIGURACOES_PESQUISAS")]
    public class ConfiguracaoPesquisa
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_COLUNA")]
        public string DescricaoColuna { get; set; }

        [Column(Name = "DS_FORM_PESQUISA")]
        public string FormPesquisa { get; set; }

        [Column(Name = "DS_NOME_GRID")]
        public string NomeGrid { get; set; }

        [Column(Name = "X_VISIVEL")]
        public bool Visivel { get; set; }

        [Column(Name = "CD_CODUSUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Stored as given; nothing here checks this index against Colunas or keeps indices unique
        /// within a grid.
        /// </summary>
        [Column(Name = "CD_INDICE_COLUNA")]
        public int IndiceColuna { get; set; }

        [Column(Name = "DS_COLUNA_DATA_PROPERTY")]
        public string ColunaPropriedadeDados { get; set; }

        [Column(Name = "DS_COLUNA_HEADER")]
        public string ColunaCabecalho { get; set; }

        [Column(Name = "NR_COLUNAS")]
        public int Colunas { get; set; }

        [Column(Name = "NR_LARGURA_COLUNA")]
        public int LarguraColuna { get; set; }
    }
}
