namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Numbering starts at 1, so default(ClientProtocol) is 0, which matches no member. The numbers
	/// rise with each protocol version, so a newer protocol compares greater than an older one.
	/// </summary>
	public enum ClientProtocol
	{
		/// <summary>
		/// Базовое взаимодействие
		/// </summary>
		Basic = 1,

		/// <summary>
		/// Поддержка приложения 18. "Оптимизация сервера" (ver 5.5.4-....)
		/// </summary>
		BasicV2 = 2,
		
		/// <summary>
		/// Поддержка приложения "Операция на карте на произвольную сумму"
		/// </summary>
		V3LoyaltyOperationAmount = 3,

		/// <summary>
		/// Поддержка приложения "Выдача бесплатных блюд в нужном размере"
		/// ClientRequest.ProductBuySizeId - идентификатор размера покупки в блюдах с размерами или null в блюдах без размеров.
		/// Id размера добропродажи SimpleResult.SelectedSizeId в блюдах с размерами или null - размера нет. Для блюд с размерами, но без добропродаж, так же отдаем null
		/// метод ServerPluginService.GetSizesByBonusProgramId - получение списка размеров для конкретной бонусной программы
		/// </summary>
		V4FreeProductSize = 4,

		/// <summary>
		/// Вносим изменения в базу данных, без которых не будут работать на локальном сервере новые фичи 28,30, 32 и т.д. 
		/// </summary>
		V5InternalDatabaseChanges = 5,

        /// <summary>
        /// Поддержка платформы 31. "Идентификатор реферера доставки".
        /// </summary>
	    V6DeliveryReferrer = 6,

        /// <summary>
        /// Поддержка платформы 32. "Улучшение оптимального комбо" 
        /// </summary>
	    V7OptimalComboFunction = 7,

        /// <summary>
        /// Дополнительные поля, связанные с данными по проданной braratroCard-скидке
        /// </summary>
	    V8UpdateRequestHasBraratroCardDiscounts = 8,

	}
}
