/*
 * Maps TBL_ENTIDADES_TABELA_PRECOS_LIBERADAS_API for LinqToDB. A row stores an entity code and its
 * integration date under a long key that the database generates.
 */
using System;

using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
    [Table(Name = "TBL_ENTIDADES_TABELA_PRECOS_LIBERADAS_API")]
    public class EntidadeTabelaPrecosLiberadasApi
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public long Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "DT_INTEGRACAO")]
        public DateTime DataIntegracao { get; set; }
    }
}
