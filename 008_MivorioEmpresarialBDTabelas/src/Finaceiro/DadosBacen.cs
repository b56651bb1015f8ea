/*
 * Maps rows of TBL_FINANCEIRO_CONTA_CORRENTE_BACEN through LinqToDB. Its key has no SkipOnInsert,
 * so inserts must set Codigo, and bank number and check digit are kept as strings.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE_BACEN")]
    public class DadosBacen
    {
        [Column(Name = "CD_BACEN", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "NR_BANCO")]
        public string NumeroBancoBacen { get; set; }

        [Column(Name = "NR_BANCO_DV")]
        public string DigitoVerificadorBancoBacen { get; set; }

        [Column(Name = "DS_BANCO")]
        public string DescricaoBanco { get; set; }
    }
}
