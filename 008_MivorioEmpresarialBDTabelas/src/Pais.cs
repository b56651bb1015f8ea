/*
 * Maps TBL_ENDERECO_PAIS rows for LinqToDB. Unlike the other mappings, this class does not derive
 * from TabelaBase.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENDERECO_PAIS")]
    public class Pais
    {
        /// <summary>
        /// CD_PAIS is a key that is not skipped on insert, so the caller supplies it.
        /// </summary>
        [Column(Name = "CD_PAIS", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_PAIS")]
        public string DescricaoPais { get; set; }

        [Column(Name = "CD_PAIS_BACEN")]
        public string CodigoBacen { get; set; }

        [Column(Name = "DS_SIGLA_A2")]
        public string DescricaoSiglaA2 { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }

    }
}
