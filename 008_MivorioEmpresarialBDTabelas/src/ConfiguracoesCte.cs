/*
 * Maps one row of TBL_CTE_CONFIGURACOES to a LINQ to DB class keyed by CD_CONFIGURACAO. Each row
 * ties a service code to a company and branch, and stores a default directory path for XML export
 * as text.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_CTE_CONFIGURACOES")]
    public class ConfiguracoesCte
    {
        [Column(Name = "CD_CONFIGURACAO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_SERVICO")]
        public int CodigoServico { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "DS_DIRETORIO_PADRAO_EXPORTACAO_XML")]
        public string DiretorioPadraoExportacao { get; set; }
    }
}
