/*
 * Holds one K260 register, identified by the read-only NomeRegistro instead of REG. It carries
 * company, branch, item and material codes, a decimal Quantidade, a DataEmissao and a bool
 * GerarRegistroReparoBlocoK, all plain settable values.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    public class RegistroK260
    {
        public string NomeRegistro
        {
            get { return "K260"; }
        }
        public int CodigoOrdem { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoMaterial { get; set; }
        public decimal Quantidade { get; set; }
        public DateTime DataEmissao { get; set; }
        public Boolean GerarRegistroReparoBlocoK { get; set; }
        public string CodigoIdentificacao { get; set; }
    }
}
