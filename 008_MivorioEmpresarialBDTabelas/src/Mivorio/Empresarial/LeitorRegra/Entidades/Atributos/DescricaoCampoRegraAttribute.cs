using System;

namespace Mivorio.Empresarial.LeitorRegra.Entidades.Atributos
{
    /// <summary>
    /// Nome com que o leitor de regras conhece o campo marcado; CampoRegra marca o campo que guarda o texto
    /// de uma regra e ReceberRegra nomeia a propriedade que recebe o resultado dela.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DescricaoCampoRegraAttribute : Attribute
    {
        public string Nome { get; set; }

        public bool CampoRegra { get; set; }

        public string ReceberRegra { get; set; }
    }
}
