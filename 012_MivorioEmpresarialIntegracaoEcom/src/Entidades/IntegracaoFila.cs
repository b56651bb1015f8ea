/*
 * Holds a company, branch and ecommerce service type, with a flag and a time that record whether
 * that work finished and when; it has no behavior.
 */
using System;
using Mivorio.Empresarial.Entities.Ecommerce;

namespace Mivorio.Empresarial.IntegracaoEcommerce.Entidades
{
    public class IntegracaoFila
    {
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public TipoServicoEcommerce TipoServico { get; set; }
        public bool Finalizada { get; set; }
        public DateTime DataFinalizacao { get; set; }
    }
}
