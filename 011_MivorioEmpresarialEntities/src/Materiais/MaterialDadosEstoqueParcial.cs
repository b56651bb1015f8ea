/*
 * Maps rows read from SEL_MATERIAIS and keeps the material code as a string.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Materiais
{
    [Table(Name = "SEL_MATERIAIS")]
    public class MaterialDadosEstoqueParcial
    {
        [Column(Name = "CD_MATERIAL")]
        public string CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_ABREVIATURA")]
        public string DescricaoAbreveatura { get; set; }

        /// <summary>
        /// Has no Column attribute, so this flag is not mapped and defaults to false.
        /// </summary>
        public bool SelecionarLinhaGrid { get; set; }
    }
}
