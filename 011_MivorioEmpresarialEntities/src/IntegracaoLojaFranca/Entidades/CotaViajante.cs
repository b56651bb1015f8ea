using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.IntegracaoLojaFranca.Entidades
{
    /// <summary>
    /// A traveller's duty-free quota as the duty-free shop service answers it: the balance, the last
    /// sale and the products bought.
    /// </summary>
    public class CotaViajante
    {
        public DateTime? DataUltimaVenda { get; set; }

        public decimal SaldoCota { get; set; }

        public List<ProdutoCotaViajante> Produtos { get; set; } = new List<ProdutoCotaViajante>();
    }

    /// <summary>
    /// A product counted against a traveller's quota.
    /// </summary>
    public class ProdutoCotaViajante
    {
        public decimal Quantidade { get; set; }
    }
}
