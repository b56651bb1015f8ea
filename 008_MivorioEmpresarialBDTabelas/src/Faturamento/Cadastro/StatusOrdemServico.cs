/*
 * Maps TBL_STATUS_ORDEM_SERVICO rows: a status code, its description and two required flags.
 * Unlike the other entities here, it does not derive from TabelaBase, and its key is inserted as
 * given.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro
{
    [Table(Name = "TBL_STATUS_ORDEM_SERVICO")]
    public class StatusOrdemServico
    {
        #region Propriedades

        [PrimaryKey]
        [Column(Name = "CD_STATUS"), NotNull]
        public int Codigo { get; set; }

        [Column(Name = "DS_STATUS")]
        public string DescricaoStatus { get; set; }

        [Column(Name = "X_FINALIZACAO"), NotNull]
        public bool Finalizacao { get; set; }

        [Column(Name = "X_ALERTA_ESTOQUE"), NotNull]
        public bool AlertaEstoque { get; set; }
        #endregion
    }
}
