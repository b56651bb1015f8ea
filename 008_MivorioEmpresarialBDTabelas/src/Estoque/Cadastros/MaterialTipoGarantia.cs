/*
 * Maps TBL_MATERIAIS_TIPO_GARANTIA rows. Inserts skip the CD_TIPO_GARANTIA key, so only the
 * description is sent.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_TIPO_GARANTIA")]
    public class MaterialTipoGarantia
    {
        [Column(Name = "CD_TIPO_GARANTIA", IsPrimaryKey = true, SkipOnInsert = true)]
        public int CodigoTipoGarantia { get; set; }

        [Column(Name = "DS_TIPO_GARANTIA")]
        public string DescricaoTipoGarantia { get; set; }
    }
}
