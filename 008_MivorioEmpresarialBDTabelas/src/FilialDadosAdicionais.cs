/*
 * Maps TBL_EMPRESAS_FILIAIS_DADOS_ADICIONAIS to a LINQ to DB class. Extra per-branch data is
 * identified by company and branch codes, carries a user code, and holds one X_ integration flag
 * as bool.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS_DADOS_ADICIONAIS")]
    public class FilialDadosAdicionais
    {
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "X_INTEGRAR_AGCO")]
        public bool IntegrarAgco { get; set; }
    }
}
