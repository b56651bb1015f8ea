/*
 * Carries the filter criteria for selecting materials for price tables: company and branch, a
 * product code range, lists of codes by category, NCM, note codes, origin and target price tables.
 * It is a plain object with no table mapping.
 */
using System.Collections.Generic;


namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
    public class FiltrosMaterialTabelaPreco
    {
        /// <summary>
        /// The constructor gives every list property an empty list, so code can call Add, Count or
        /// Contains without null checks. An empty list means no codes were given for that
        /// criterion.
        /// </summary>
        public FiltrosMaterialTabelaPreco()
        {
            #region Método Construtor
            CodigosMarcas = new List<int?>();
            CodigosClassificacoes = new List<int?>();
            CodigosTipos = new List<int?>();
            CodigosProdutos = new List<int>();
            CodigosSubGrupos = new List<int>();
            CodigosGrupos = new List<int>();
            CodigosMarcas = new List<int?>();
            CodigosFornecedoresPrincipais = new List<int>();
            CodigosTabelasPrecos = new List<int>();
            #endregion
        }

        #region Propriedades da Classe TblMaterialTabelaPrecoFT
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public List<int> CodigosProdutos { get; set; }
        /// <summary>
        /// Both bounds are int?, so either end of the product range can be left open with null.
        /// </summary>
        public int? CodigoProdutoInicial { get; set; }
        public int? CodigoProdutoFinal { get; set; }
        public List<int> CodigosSubGrupos { get; set; }
        public List<int> CodigosGrupos { get; set; }
        /// <summary>
        /// These lists hold int?, so null can appear as an element in addition to real codes.
        /// </summary>
        public List<int?> CodigosMarcas { get; set; }
        public List<int?> CodigosClassificacoes { get; set; }
        public List<int?> CodigosTipos { get; set; }
        public List<int> CodigosFornecedoresPrincipais { get; set; }
        public string CodigoNcm { get; set; }
        /// <summary>
        /// These codes are non-nullable ints, so "not set" looks the same as 0.
        /// </summary>
        public int CodigoNotaFiscal { get; set; }
        public int CodigoOutrasNotas { get; set; }
        public string Origem { get; set; }
        public List<int> CodigosTabelasPrecos { get; set; }
        #endregion
    }
}
