/*
 * Maps extra branch data to rows of TBL_EMPRESAS_FILIAIS through LINQ to SQL attributes, one
 * object per row.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Filial
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS")]
    public class EmpresaFiliaisDadosAdicionais
    {
        /// <summary>
        /// As the only primary key, this column alone identifies each row when LINQ to SQL tracks
        /// and updates it.
        /// </summary>
        [Column(Name = "CD_FILIAL", IsPrimaryKey = true)]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "DS_ENDERECO_ENTREGA_EMBALAGEM")]
        public string EndercoEntregaEmbalagem { get; set; }
    }
}
