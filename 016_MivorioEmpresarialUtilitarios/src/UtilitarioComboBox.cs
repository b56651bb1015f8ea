using Mivorio.Empresarial.Utilitarios.Extensions;
using System;
using System.Windows.Forms;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioComboBox
    {
        /// <summary>
        /// Popula um ComboBox com base em um Enum, exibindo sua descrição no texto e o valor numérico do enum no valor.
        /// </summary>
        /// <typeparam name="T">O tipo do Enum a ser usado. Deve ser um Enum válido.</typeparam>
        /// <param name="comboBox">O ComboBox que será preenchido com os itens do Enum.</param>
        /// <param name="incluirItemVazio">Opcional. Se true, um item vazio será adicionado como primeiro item.</param>
        public static void PopularComboBoxComEnum<T>(ComboBox comboBox, bool incluirItemVazio = false) where T : Enum
        {
            // Clearing first means a second call replaces the list instead of appending; any
            // selection made before the call is lost.
            comboBox.Items.Clear();

            // Adiciona item vazio se desejado
            if (incluirItemVazio)
            {
                // The empty item uses -1 as its value, so an enum that maps a member to -1 cannot
                // be told apart from "no choice".
                comboBox.Items.Add(new { Texto = "", Valor = -1 });
            }

            // Adiciona os itens do Enum
            foreach (Enum enumValue in Enum.GetValues(typeof(T)))
            {
                // Reflection on the member's field is needed because Description and
                // ValorEnumerado are attributes on the field, not on the value.
                var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());

                // Obtém a descrição do Enum, usando a anotação Description
                var descricaoAttr = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(System.ComponentModel.DescriptionAttribute));
                string descricao = descricaoAttr != null ? descricaoAttr.Description : enumValue.ToString(); // Usa a descrição ou o próprio nome do Enum

                // Obtém o valor numérico do Enum usando a anotação ValorEnumeradoAttribute
                var valorEnumeradoAttr = (ValorEnumeradoAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(ValorEnumeradoAttribute));
                // Casting through object to int only works when the enum's underlying type is int;
                // a long or byte enum throws an InvalidCastException here.
                int valor = valorEnumeradoAttr != null ? valorEnumeradoAttr.Valor : (int)(object)enumValue; // Usa o valor da anotação ou o valor padrão do Enum

                // Adiciona o item com a descrição e o valor numérico
                comboBox.Items.Add(new { Texto = descricao, Valor = valor });
            }

            // Seta os membros para exibição
            comboBox.DisplayMember = "Texto";
            // DisplayMember and ValueMember are set after the items so the anonymous Texto/Valor
            // properties drive what is shown and what SelectedValue returns.
            comboBox.ValueMember = "Valor";
        }
    }
}
