/*
 * Maps TBL_MATERIAIS_TIPO_ITEM rows keyed by a text code that the caller supplies. Both columns
 * start as String.Empty rather than null.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_TIPO_ITEM")]
    public class MaterialTipoItem
    {
        [Column(Name = "CD_TIPOITEM", IsPrimaryKey = true)]
        public string CodigoTipoitem { get; set; } = String.Empty;

        [Column(Name = "DS_TIPOITEM")]
        public string DescricaoTipoitem { get; set; } = String.Empty;
    }
}
