/*
 * Maps rows of TBL_MATERIAIS_CLASSIFICACAO_ITEM to objects through LINQ to DB attributes, each row
 * keyed by a classification code with a description and an observation.
 */
using LinqToDB.Data;
using LinqToDB.Mapping;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_MATERIAIS_CLASSIFICACAO_ITEM")]
    public class MaterialClassificacaoItem : TabelaBase
    {
        /// <summary>
        /// CD_CLASSIFICACAO alone forms the primary key, so each code identifies at most one row.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO", IsPrimaryKey = true)]
        public int CodigoClassificacao { get; set; }

        /// <summary>
        /// Both text properties start as empty strings, so a new instance holds no null text before
        /// being filled.
        /// </summary>
        [Column(Name = "DS_CLASSIFICACAO_ITEM")]
        public string DescricaoClassificacaoItem { get; set; } = string.Empty;

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; } = string.Empty;
    }

}
