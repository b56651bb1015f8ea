/*
 * Flattens the ICMS group variants of an item into one object, each value as text, so an item
 * fills only the fields its group carries and the rest stay null.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    /// <summary>
    /// ICMS of an item, as text.
    /// </summary>
    public class nIcms
    {
        public string orig { get; set; }
        /// <summary>
        /// CST applies under the normal tax regime and CSOSN under Simples Nacional, so normally
        /// only one of the two is set.
        /// </summary>
        public string CST { get; set; }
        public string CSOSN { get; set; }
        public string modBC { get; set; }
        public string vBC { get; set; }
        public string pRedBC { get; set; }
        public string pICMS { get; set; }
        public string vICMS { get; set; }
        public string vICMSDeson { get; set; }
        /// <summary>
        /// The ST fields from here on are filled only for items under tax substitution.
        /// </summary>
        public string modBCST { get; set; }
        public string pMVAST { get; set; }
        public string pRedBCST { get; set; }
        public string vBCST { get; set; }
        public string pICMSST { get; set; }
        public string vICMSST { get; set; }
        public string vBCSTRet { get; set; }
        public string pST { get; set; }
        public string vICMSSubstituto { get; set; }
        public string vICMSSTRet { get; set; }
        public string pFCP { get; set; }
        public string vFCP { get; set; }
        public string pFCPST { get; set; }
        public string vFCPST { get; set; }
        public string pFCPSTRet { get; set; }
        public string vFCPSTRet { get; set; }
        /// <summary>
        /// Credit rate and value under Simples Nacional, set only with a CSOSN that allows credit.
        /// </summary>
        public string pCredSN { get; set; }
        public string vCredSN { get; set; }
    }
}
