/*
 * Holds one product item of an imported NF-e. It keeps identification, quantities and prices as
 * strings, plus one nested object per tax group and for the medicine, tracking, weapon and
 * monophase data.
 */
using Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos;
using System.Collections.Generic;
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class nProdutos
    {
        public string nItem { get; set; }
        public string cProd { get; set; }
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        public string CFOP { get; set; }
        public string uCom { get; set; }
        /// <summary>
        /// Quantity, price and discount fields start as "0" rather than null. An item whose values
        /// are never set still holds text that parses to zero.
        /// </summary>
        public string qCom { get; set; } = "0";
        public string vUnCom { get; set; } = "0";
        public string vProd { get; set; } = "0";
        public string cEANTrib { get; set; }
        public string uTrib { get; set; }
        public string qTrib { get; set; } = "0";
        public string vUnTrib { get; set; } = "0";
        public string vDesc { get; set; } = "0";
        public string indTot { get; set; }
        public string nChave { get; set; }
        public string infAdProd { get; set; }
        /// <summary>
        /// Each nested object is created with the item, so it is non-null unless something replaces
        /// it with null.
        /// </summary>
        public nIcms Icms { get; set; } = new nIcms();
        public nIpi Ipi { get; set; } = new nIpi();
        public nPis Pis { get; set; } = new nPis();
        public nCofins Cofins { get; set; } = new nCofins();
        public nIssqn Issqn { get; set; } = new nIssqn();
        public nII II { get; set; } = new nII();
        public nRastro Rastro { get; set; } = new nRastro();
        public nMed Med { get; set; } = new nMed();
        /// <summary>
        /// Arma starts as one new nArma and ArmaLista as an empty list. The class keeps the two
        /// independent, so filling one does not fill the other.
        /// </summary>
        public nArma Arma { get; set; } = new nArma();
        public List<nArma> ArmaLista { get; set; } = new List<nArma>();
        public nMonofasico Monofasico { get; set; } = new nMonofasico();
        /// <summary>
        /// nFCI and natOp default to empty strings, not null.
        /// </summary>
        public string nFCI { get; set; } = "";
        public string natOp { get; set; } = "";
    }
}
