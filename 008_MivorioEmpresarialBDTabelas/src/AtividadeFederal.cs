/*
 * Maps rows of TBL_ATIVIDADE_FEDERAL to objects through LinqToDB attributes, keyed by
 * CD_ATIVIDADE_FEDERAL, with the CNAE number and description held as text.
 */
namespace Mivorio.Empresarial.BD.Tabelas
{
    using LinqToDB.Mapping;

    [Table(Name = "TBL_ATIVIDADE_FEDERAL")]
    public class AtividadeFederal : TabelaBase
    {
        [Column(Name = "CD_ATIVIDADE_FEDERAL", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "NR_CNAE")]
        public string NumeroCnae { get; set; }

        [Column(Name = "DS_ATIVIDADE_FEDERAL")]
        public string Descricao { get; set; }
    }
}
