/*
 * Maps rows of SEL_MATERIAIS_LOCALIZACAO_ESTOQUE_FILIAL through LINQ to SQL, giving an item's
 * place in stock by location, aisle, shelf, side and box, with a free-text note.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque
{
    [Table(Name = "SEL_MATERIAIS_LOCALIZACAO_ESTOQUE_FILIAL")]
    public class DadosMateriaisLocalizacaoEstoqueFilial
    {     
        /// <summary>
        /// No key is declared, so LINQ to SQL treats these rows as query-only.
        /// </summary>
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "DS_LOCALIZACAO")]
        public string Localizacao { get; set; }

        [Column(Name = "DS_CORREDOR")]
        public string Corredor { get; set; }

        [Column(Name = "DS_ESTANTE")]
        public string Estante { get; set; }

        [Column(Name = "DS_LADO")]
        public string Lado { get; set; }

        [Column(Name = "DS_BOX")]
        public string Box { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
    }
}
