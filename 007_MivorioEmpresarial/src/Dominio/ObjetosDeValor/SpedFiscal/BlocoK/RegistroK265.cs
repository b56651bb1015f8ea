/*
 * Holds one K265 register, identified by NomeRegistro. Besides item and material codes it carries
 * CodigoItemVinculado, an int Status, and the same GerarRegistroReparoBlocoK flag as K260.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    public class RegistroK265
    {
        public string NomeRegistro
        {
            get { return "K265"; }
        }
        public int CodigoOrdem { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoItemVinculado { get; set; }
        public int CodigoMaterial { get; set; }
        public decimal Quantidade { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public Boolean GerarRegistroReparoBlocoK { get; set; }
        public int Status { get; set; }
        public string CodigoIdentificacao { get; set; }
    }
}
